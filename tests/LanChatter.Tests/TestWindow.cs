/*
 * Every window binds UDP port 11010, so the assembly attribute below runs tests one at a time.
 * Pump drives the WinForms message loop from the test thread while polling a condition. The other
 * helpers use it to wait for datagrams, message boxes and the listener's shutdown. Dispose must
 * finish before the next window is built so that the port is free.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonUntility;
using LanChatterApp_ReConstruct_;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanChatter.Tests
{
    /// <summary>
    /// A MainFrm shown as Program shows it, its private controls reached by reflection, and a peer
    /// on loopback. The window listens on 11010; with a peer, it sends to the peer's port 11011.
    /// </summary>
    public sealed class TestWindow : IDisposable
    {
        public const int PeerPort = 11011;
        public readonly MainFrm Form;
        public readonly UdpClient Peer;

        public TestWindow(bool withPeer)
        {
            // Set before the form is built, since the form binds its listener to this port;
            // switching it to PeerPort afterwards only redirects what the window sends.
            MainFrm.lanPort = 11010;
            Form = new MainFrm();
            Assert.True(IPAddress.IsLoopback(Form.broadIPAddress), "tests broadcast on loopback only");
            if (withPeer)
            {
                Peer = new UdpClient(new IPEndPoint(IPAddress.Any, PeerPort));
                MainFrm.lanPort = PeerPort;
            }
            Form.Show();
            // Waits, up to about 3 seconds, for the form to fill in its local IP.
            Pump(() => Form.localIP != null);
        }

        public T Get<T>(string name)
        {
            return (T)typeof(MainFrm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public object Call(string method)
        {
            return typeof(MainFrm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(Form, null);
        }

        public static void Click(Control control)
        {
            // OnClick is protected, so it is invoked by reflection to raise Click without a mouse.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Polls done every 10 ms, up to tries times, processing window messages between checks. A
        /// timeout does not throw, so callers assert the outcome. The last DoEvents runs pending
        /// work even when done is true at once.
        /// </summary>
        public static void Pump(Func<bool> done, int tries = 300)
        {
            for (int i = 0; i < tries && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
        }

        /// <summary>Sends a message to the window as a peer at 127.0.0.2 would.</summary>
        public static void SendToWindow(string flag, string content = null, string ip = "127.0.0.2", string name = "peer")
        {
            MessageModel message = new MessageModel { Flag = flag, UserIp = ip, UserName = name, MsgContent = content };
            using (UdpClient client = new UdpClient())
            {
                SendInfoByIEP.SendInfoToAll(client, Parse.ToByteArray(message), new IPEndPoint(IPAddress.Loopback, 11010));
            }
        }

        /// <summary>The next message the window sent to the peer, or null when none comes.</summary>
        public MessageModel ReceiveAtPeer()
        {
            IPEndPoint from = null;
            // Gives the window about one second to send before concluding that nothing came.
            Pump(() => Peer.Available > 0, 100);
            if (Peer.Available == 0)
            {
                return null;
            }
            byte[] data = Peer.Receive(ref from);
            return (MessageModel)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(new System.IO.MemoryStream(data));
        }

        /// <summary>Runs the action while waiting for a message box, which is closed; returns its caption, or null.</summary>
        public static string CloseMessageBox(Action action)
        {
            Task<string> closer = Task.Run(() =>
            {
                for (int i = 0; i < 300; i++)
                {
                    // Any open form other than MainFrm is taken as the box; OpenForms is copied
                    // first because this runs off the UI thread.
                    Form box = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => !(f is MainFrm));
                    if (box != null && box.IsHandleCreated)
                    {
                        string caption = box.Text;
                        // Close is posted to the box's own thread, where its modal loop runs it.
                        box.BeginInvoke(new Action(box.Close));
                        return caption;
                    }
                    Thread.Sleep(10);
                }
                return null;
            });
            // If the action shows a modal box, it returns only after the task closes it.
            action();
            Pump(() => closer.IsCompleted);
            return closer.Result;
        }

        public void Dispose()
        {
            Peer?.Close();
            MainFrm.lanPort = 11010;
            // Clears isRun and sends a 0x02 to port 11010. It then waits for the listener's socket
            // to be released before disposing, so the next test can bind 11010.
            Form.isRun = false;
            SendToWindow("0x02");
            Pump(() => Form.listenClient.Client == null);
            Form.Dispose();
        }
    }
}
