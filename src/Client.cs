using System;
using System.Text;
using System.IO;
using System.Net.Sockets;

namespace client_server_network
{
    /// <summary>
    /// Client side of one exchange: Connect opens a fresh TcpClient, SendMessage sends once and
    /// reads one reply line, then the connection is finished.
    /// </summary>
    public class Client
    {

        private TcpClient client;
        public Client() { }

        public bool Connect(int i_port, String i_ipAddress)
        {
            bool result = false;

            try
            {
                // The constructor both resolves the host and connects, so a bad address, refused
                // port or unreachable host all land in the catch and give false.
                client = new TcpClient(i_ipAddress, i_port);
                result = true;
            }
            catch (Exception e)
            {
                return result;
            }

            return result;
        }

        public String SendMessage(String i_Message)
        {
            //Convert message to bytes and write to buffer
            // Sends the UTF-8 bytes with no newline, so the server sees only what one Read picks
            // up; shutting down the send side ends that Read even for an empty message.
            byte[] data = Encoding.UTF8.GetBytes(i_Message);

            NetworkStream stream = client.GetStream();
            stream.Write(data, 0, data.Length);
            client.Client.Shutdown(SocketShutdown.Send);

            //Get response from server
            StreamReader reader = new StreamReader(stream);
            // Blocks until the server sends a newline; the server's WriteLine supplies it.
            string s = reader.ReadLine();

            //Close the Stream
            stream.Close();
            // Closing the stream ends this connection, so Connect must run again before the next
            // SendMessage.
            reader.Close();

            return s;
        }

        public void CloseClient()
        {
            client.Close();
        }

    }
}
