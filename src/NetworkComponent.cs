/*
 * An empty class with no members, sharing the program's namespace.
 */
namespace client_server_network
{
    public class NetworkComponent
    {
    }
}
