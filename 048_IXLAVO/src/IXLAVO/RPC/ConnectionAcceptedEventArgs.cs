using System;
using System.Net;
using IXLAVO.RPC.Server;

namespace IXLAVO.RPC
{
    /// <summary>
    /// Event arguments used by the RPCServer ConnectionAccepted event.
    /// </summary>
    public class ConnectionAcceptedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the IXLAVO.RPC.Server.IHostSession that is associated with the connection.
        /// </summary>
        public IHostSession Session { get; private set; }

        /// <summary>
        /// Get local endpoint for the connection.
        /// </summary>
        public EndPoint LocalEndpoint { get; private set; }

        /// <summary>
        /// Gets remote endpoint for the connection.
        /// </summary>
        public EndPoint RemoteEndpoint { get; private set; }

        /// <summary>
        /// Built only by the server when a session is announced; the session may already be closed
        /// by the time handlers read it, so handlers should not assume it is still live.
        /// </summary>
        internal ConnectionAcceptedEventArgs(IHostSession session, EndPoint localEndPoint, EndPoint remoteEndPoint)
        {
            this.Session = session;
            this.LocalEndpoint = localEndPoint;
            this.RemoteEndpoint = remoteEndPoint;
        }
    }
}
