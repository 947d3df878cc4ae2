/*
 * Sends a text message to a host over TCP port 8888, opening a new connection for each call,
 * writing the string, flushing and closing. Any exception, such as a refused connection, yields
 * false instead of propagating.
 */
using System.Net.Sockets;
using System.IO;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 发送消息
    /// </summary>
    public class Message
    {
        /// <summary>
        /// 发送消息
        /// </summary>
        public bool SendMessage(string strIP, string strMsg)
        {
            try
            {
                TcpClient sTcp = new TcpClient(strIP, 8888);
                NetworkStream nStream = sTcp.GetStream();
                StreamWriter st = new StreamWriter(nStream);
                st.Write(strMsg);
                // Flush pushes the buffered text to the network before Close ends the connection.
                st.Flush();
                sTcp.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
