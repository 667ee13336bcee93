using System.Net.Sockets;
using IXLAVO.RPC.Server;
using IXLAVO.RPC.Sockets;

namespace IXLAVO.RPC
{
    /// <summary>
    /// Event arguments used for the RPCServer InterceptSocketAccepted event.
    /// </summary>
    public class InterceptSocketConnectedEventArgs : SocketConnectedEventArgs
    {
        /// <summary>
        /// Starts false, so a handler that ignores the flag leaves the socket to the server.
        /// </summary>
        bool _handled;

        /// <summary>
        /// Constructs a new InterceptSocketConnectedEventArgs instance.
        /// </summary>
        /// <param name="socket"></param>
        public InterceptSocketConnectedEventArgs(Socket socket)
            : base(socket)
        {
        }

        /// <summary>
        /// Must be set to true to indicate event handlers processed the Socket accession. If this property is set to false the RPCServer will proceed to use the Socket for its own purposes, which may result in undefined behavior.
        /// </summary>
        public bool Handled
        {
            get { return _handled; }
            // Any handler may set this, and the last value written when all handlers return is the
            // one the server acts on.
            set { _handled = value; }
        }
    }
}
