/*
 * Subclasses TcpListener only to expose its protected Active flag as the public IsListening
 * property, so callers can see whether Start has begun listening.
 */
using System.Net;
using System.Net.Sockets;

namespace Singletons
{
    public class ActiveTcpListener : System.Net.Sockets.TcpListener
    {
        public ActiveTcpListener(IPEndPoint localEP)
            : base(localEP)
        {
        }

        public ActiveTcpListener(IPAddress localAddress, int port)
            : base(localAddress, port)
        {
        }

        public bool IsListening
        {
            get { return Active; }
        }
    }
}
