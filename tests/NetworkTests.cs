/*
 * Exercises Server and Client over loopback: one listening server serves a client that reconnects
 * for each message, and Listen and Connect are checked for both success and failure.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace client_server_network.Tests
{
    /// <summary>
    /// Server and Client on 127.0.0.1, joined as Program.cs joins them; each test has its own port.
    /// </summary>
    public class NetworkTests
    {
        [Fact]
        public async Task ClientAndServerTradeMessagesOnEachNewConnection()
        {
            Server server = new Server();
            Assert.True(server.Listen(28401, "127.0.0.1"));
            Client client = new Client();

            // An empty message is a plain Enter at the CLIENT prompt.
            foreach (string message in new[] { "hello first", "hello second", "" })
            {
                Assert.True(client.Connect(28401, "127.0.0.1"));
                // SendMessage runs on its own task so the test can read and answer on the server
                // side before awaiting the reply.
                Task<string> reply = Task.Run(() => client.SendMessage(message));
                // The five-second limits make a hang fail the test instead of stalling it.
                Assert.Equal(message, await Task.Run(server.GetStream).WaitAsync(TimeSpan.FromSeconds(5)));
                server.Respond("reply to " + message);
                Assert.Equal("reply to " + message, await reply.WaitAsync(TimeSpan.FromSeconds(5)));
                client.CloseClient();
            }
        }

        [Fact]
        public void ListenTakesAllInterfacesForEmptyAddressAndFailsOnBadAddressOrBusyPort()
        {
            Assert.True(new Server().Listen(28402, ""));
            Assert.True(new Client().Connect(28402, "127.0.0.1"));

            // 300 exceeds the 0–255 octet range, so the address is invalid.
            Assert.False(new Server().Listen(28403, "300.1.1.1"));
            // Port 28402 is still held by the server opened above.
            Assert.False(new Server().Listen(28402, ""));
        }

        [Fact]
        public void ConnectFailsWhenNothingListens()
        {
            Assert.False(new Client().Connect(28404, "127.0.0.1"));
        }
    }
}
