using System;
using System.Net;

namespace IXLAVO.RPC
{
    /// <summary>
    /// Event arguments used for the RPCServer AuthenticationFailed event.
    /// </summary>
    public class AuthenticationFailedEventArgs : EventArgs
    {
        /// <summary>
        /// Get local endpoint for the connection.
        /// </summary>
        public EndPoint LocalEndpoint { get; private set; }

        /// <summary>
        /// Get remote endpoint for the connection.
        /// </summary>
        public EndPoint RemoteEndpoint { get; private set; }

        /// <summary>
        /// Carries only endpoints, no session, because a failed authentication never yields a
        /// session to hand out.
        /// </summary>
        internal AuthenticationFailedEventArgs(EndPoint localEndPoint, EndPoint remoteEndPoint)
        {
            this.LocalEndpoint = localEndPoint;
            this.RemoteEndpoint = remoteEndPoint;
        }
    }
}
