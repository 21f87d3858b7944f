/*
 * Sends one UDP datagram to a given endpoint, from either a string in the system default encoding
 * or raw bytes, rethrowing any failure as a plain Exception with only the message.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;


namespace CommonUntility
{
    public static class SendInfoByIEP
    {
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="udpClient"></param>
        /// <param name="content"></param>
        /// <param name="iep"></param>
        public static void SendInfoToAll(UdpClient udpClient, string content, IPEndPoint iep)
        {
            try
            {
                // Encoding.Default is machine-dependent, so the receiver must decode with the same
                // code page to get the text back.
                byte[] buffer = Encoding.Default.GetBytes(content);
                // Fails with InvalidOperationException if the UdpClient is already connected to a
                // remote host.
                udpClient.Send(buffer, buffer.Length, iep);
            }
            catch (InvalidOperationException exception)
            {
                throw new Exception(exception.Message);
            }
            catch (SocketException exception)
            {
                throw new Exception(exception.Message);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }

        public static void SendInfoToAll(UdpClient udpClient, byte[] content, IPEndPoint iep)
        {
            try
            {
                // A null array fails at content.Length before any send and is rethrown like other
                // errors.
                udpClient.Send(content, content.Length, iep);
            }
            catch (InvalidOperationException exception)
            {
                throw new Exception(exception.Message);
            }
            catch (SocketException exception)
            {
                throw new Exception(exception.Message);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }
    }
}
