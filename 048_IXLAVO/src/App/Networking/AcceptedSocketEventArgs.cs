/*
 * Wraps a socket handed out by the listener's Accepted event, together with its local and remote
 * endpoints. The endpoints are read from the socket once, in the constructor, so a handler sees
 * the values the socket had when it was accepted. All setters are private, so the three values
 * cannot change after construction.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace App.Networking
{
    /// <summary>
    ///     Connected Event Args
    /// </summary>
    public class AcceptedSocketEventArgs : EventArgs
    {
        #region Class Data

        /// <summary>
        ///     The client
        /// </summary>
        private Socket socket;

        /// <summary>
        ///     The local endpoint
        /// </summary>
        private EndPoint localEndpoint;

        /// <summary>
        ///     The remote endpoint
        /// </summary>
        private EndPoint remoteEndpoint;

        #endregion

        #region Properties

        /// <summary>
        ///     [The client]
        /// </summary>
        /// <value>
        ///     [The client]
        /// </value>
        public Socket Socket
        {
            get => socket;
            private set => socket = value;
        }

        /// <summary>
        ///     [The local endpoint]
        /// </summary>
        /// <value>
        ///     [The local endpoint]
        /// </value>
        public EndPoint LocalEndpoint
        {
            get => localEndpoint;
            private set => localEndpoint = value;
        }

        /// <summary>
        ///     [The remote endpoint]
        /// </summary>
        /// <value>
        ///     [The remote endpoint]
        /// </value>
        public EndPoint RemoteEndpoint
        {
            get => remoteEndpoint;
            private set => remoteEndpoint = value;
        }

        #endregion

        #region Canonical Methods

        /// <summary>
        /// The socket must be non-null, because its endpoint properties are read at once.
        /// </summary>
        public AcceptedSocketEventArgs(Socket socket)
        {
            Socket = socket;
            // Keeping the endpoints as separate values lets handlers still read them after the
            // socket has been closed, when asking the socket itself would no longer work.
            LocalEndpoint = socket.LocalEndPoint;
            RemoteEndpoint = socket.RemoteEndPoint;
        }
        #endregion
    }
}
