/*
 * Serves one message exchange per accepted TCP connection. Listen must run first to start the
 * listener, on the given address or, for an empty string, on every interface. Each GetStream call
 * then drops the previous connection, accepts the next and decodes one read of up to 1024 bytes as
 * UTF-8, and Respond sends a newline-terminated reply on that same connection.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;

namespace client_server_network
{
    public class Server
    {
        TcpClient client;
        TcpListener listener;

        public Server() { }


        public bool Listen(int i_port, String i_ipAddress = "")
        {
            bool result = false;
            try
            {
                if (i_ipAddress != "")
                {
                    listener = new TcpListener(IPAddress.Parse(i_ipAddress), i_port);
                }
                else
                {
                    listener = new TcpListener(IPAddress.Any, i_port);
                }
                listener.Start();
                result = true;

            }
            catch (Exception e)
            {
                return result;
            }
            return result;
        }

        public String GetStream()
        {
            // Closes the connection of the last exchange, then accepts a new one and keeps it in
            // client, which Respond and CloseServer then use.
            client?.Close();
            client = listener.AcceptTcpClient();

            String message = null;

            while (true)
            {
                NetworkStream networkStream = client.GetStream();

                try
                {
                    //Convert message to Strings
                    byte[] bytes = new byte[1024];
                    networkStream.Read(bytes, 0, bytes.Length);
                    int count = 0;
                    foreach (byte value in bytes)
                    {
                        if(value != 0)
                        {
                            count++;
                        }
                    }
                    // The length is the count of non-zero bytes in the zero-filled buffer; for
                    // "hi" Read fills two bytes, so count is 2.
                    message = Encoding.UTF8.GetString(bytes, 0, count);
                }

                catch (Exception e)
                {
                    
                }

                // If reading throws, message stays null, which Program skips.
                return message;
            }
        }
        public void Respond(String respons)
        {
            // The writer is not disposed, so the connection stays open until the next GetStream or
            // CloseServer.
            StreamWriter writer = new StreamWriter(client.GetStream());
            writer.WriteLine(respons);
            writer.Flush();
        }
        public void CloseServer()
        {
            client.Close();
        }
    }
}
