/*
 * Runs a console chat that acts as client or server depending on the first input line. As client
 * it reconnects on every loop pass, sends one typed line and prints the server's one-line reply
 * before closing that connection. As server it starts listening once, then in turn accepts a
 * connection, prints the client's message and sends back a typed reply.
 */
using System;


namespace client_server_network
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Press 1 for client \nPress 2 for server.");
            String input = Console.ReadLine();
            if (input == "1")
            {
                Client client = new Client();

                Console.Write("IP: ");
                string ip = Console.ReadLine();

                Console.Write("PORT: ");
                // The same IP and port are reused for every reconnection below.
                int port = int.Parse(Console.ReadLine());

                // Loops forever, opening a fresh connection each pass, because SendMessage shuts
                // down the send side and closes the stream, so one connection carries only one
                // message.
                while (true)
                {
                    //try to connect to server
                    bool connected = client.Connect(port, ip);
                    if (connected)
                    {
                        Console.WriteLine("");
                        DisplayServerMessage("Connected to server");
                        Console.Write("CLIENT: ");
                        String message = Console.ReadLine();
                        // Blocks until the server answers with a newline-terminated line, which it
                        // writes only after its operator types a reply.
                        String serverAnswer = client.SendMessage(message);
                        DisplayServerMessage(serverAnswer);
                        client.CloseClient();
                    }
                    else
                    {
                        // After a failed attempt the loop retries at once, with no pause.
                        DisplayServerMessage("Failed to connect to server");
                    }
                }
            }

            else if (input == "2")
            {
                Server server = new Server();
                Console.Write("IP: ");
                string ip = Console.ReadLine();

                Console.Write("PORT: ");
                int port = int.Parse(Console.ReadLine());

                DisplayServerMessage("Listening");
                // An empty IP line makes Listen bind to every local interface.
                bool connected = server.Listen(port, ip);
                if (connected)
                {
                    while (true)
                    {
                    //Continues to wait for and respond to messages

                        string clientMessage = server.GetStream();
                        // null: the client's connection failed before its message was read.
                        if (clientMessage == null)
                        {
                            continue;
                        }
                        DisplayServerMessage("Connected to Client");
                        DisplayClientMessage(clientMessage);
                        Console.Write("SERVER: ");
                        String msg = Console.ReadLine();
                        // Respond writes on the connection GetStream just accepted; the next
                        // GetStream call closes it.
                        server.Respond(msg);
                        DisplayServerMessage(msg);
                    }
                }
                else
                {
                    DisplayServerMessage("Failed to connect to client");
                }
            }
            // Reached only if the first input is neither 1 nor 2 or listening fails, since neither
            // loop breaks.
            Console.ReadKey();
        }
        /// <summary>
        /// Displays clients Message
        /// </summary>
        /// <param name="i_ClientMessage"></param>
        public static void DisplayClientMessage(String i_ClientMessage)
        {
            Console.WriteLine("CLIENT: " + i_ClientMessage);
        }
        /// <summary>
        /// Displays server message
        /// </summary>
        /// <param name="i_ServerMessage"></param>
        public static void DisplayServerMessage(String i_ServerMessage)
        {
            Console.WriteLine("SERVER: " + i_ServerMessage);
        }
    }
}
