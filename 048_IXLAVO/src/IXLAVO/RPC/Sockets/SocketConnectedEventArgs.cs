/*
 * Captures an accepted socket together with its local and remote endpoints, read once when the
 * object is built.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace IXLAVO.RPC.Sockets
{
    public class SocketConnectedEventArgs : EventArgs
    {
        public SocketConnectedEventArgs(Socket socket)
        {
            Socket = socket;
            // Throws if socket is null, because the endpoints are read from it straight away.
            LocalEndpoint = socket.LocalEndPoint;
            RemoteEndpoint = socket.RemoteEndPoint;
        }

        public Socket Socket { get; private set; }
        public EndPoint LocalEndpoint { get; private set; }
        public EndPoint RemoteEndpoint { get; private set; }
    }
}
