/*
 * Looks up the local host's DNS entry to pick one address string, and reads the machine name from
 * the environment.
 */
using System.Net;
using System.Linq;
namespace CommonUntility
{
    public static class GetLocalIPandName
    {
        public static string getLocalIP()
        {
            string hostName = Dns.GetHostName();
            IPHostEntry ipEntry = Dns.GetHostEntry(hostName);
            IPAddress[] addr = ipEntry.AddressList;
            if (addr.Contains(IPAddress.Loopback))
            {
                return "127.0.0.1";
            }
            else
            {
                // Otherwise takes the last listed address; an empty list throws here.
                return addr[addr.Length - 1].ToString();
            }
        }
        public static string getLocalName()
        {
            return System.Environment.MachineName;
        }
    }
}
