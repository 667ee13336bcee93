/*
 * Accepts incoming TCP connections on a local endpoint and hands each accepted socket to
 * AcceptSocket subscribers. Start creates, binds and listens on a stream socket, then begins an
 * accept loop that reuses one SocketAsyncEventArgs. StartAcceptSocket issues AcceptAsync, and
 * ProcessAcceptSocket runs either inline or from the Completed callback. It re-arms the next
 * accept before raising the event. Stop clears the listening flag and closes the socket. A socket
 * with no subscriber, or whose handler throws, is disposed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using IXLAVO.Logging;

namespace IXLAVO.RPC.Sockets
{
    public class SocketListener
    {
        /// <summary>
        /// Event raised when a new connection is accepted from a remote endpoint
        /// </summary>
        public event EventHandler<SocketConnectedEventArgs> AcceptSocket;

        /// <summary>
        /// Written by Start and Stop and read on whichever thread completes an accept, hence
        /// volatile.
        /// </summary>
        volatile bool _isListening = false;

        /// <summary>
        /// A single instance is reused for every accept, so only one accept is ever outstanding.
        /// </summary>
        SocketAsyncEventArgs _argsAcceptedListener = new SocketAsyncEventArgs();

        EndPoint _localEndPoint;
        int _listenerBacklog;
        Socket _listenSocket;

        /// <summary>
        /// Constructor defines the local end point and the listener backlog for the Socket connection. 
        /// Local address defines the local ip address/port that the server will accept requests on.
        /// </summary>
        /// <param name="localEndPoint"></param>
        /// <param name="listenerBacklog"></param>
        public SocketListener(EndPoint localEndPoint, int listenerBacklog)
        {
            _localEndPoint = localEndPoint;
            _listenerBacklog = listenerBacklog;
        }

        public void Start()
        {
            _isListening = true;

            this._listenSocket = new Socket(this._localEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            // Removing before adding keeps a repeated Start from attaching the handler twice and
            // processing each accept twice.
            _argsAcceptedListener.Completed-=SocketListener_Completed;
            _argsAcceptedListener.Completed+=SocketListener_Completed;

            // Bind the listen socket to the local end point address
            this._listenSocket.Bind(this._localEndPoint);

            // Lets listen with the defined backlog
            this._listenSocket.Listen(this._listenerBacklog);

            
            // Lets stard the AcceptAsync event to accept new connections
            StartAcceptSocket(_argsAcceptedListener);
        }

        public void Stop()
        {
            _isListening = false;

            this._listenSocket.Close();
        }

        /// <summary>
        /// Also runs after failed accepts. Once Stop has closed the socket, AcceptAsync throws
        /// ObjectDisposedException, which is logged here and ends the loop.
        /// </summary>
        private void StartAcceptSocket(SocketAsyncEventArgs e)
        {
            try
            {
                // We have to reset this because we are re-using SocketAsyncEventArgs
                e.AcceptSocket = null;

                // Lets fire off an AcceptAsync event and indicate we want to be called on SocketListener_Completed
                if (!this._listenSocket.AcceptAsync(e))
                {
                    // AcceptAsync returned false, meaning it finished synchronously and Completed
                    // will not fire, so the result is processed on this thread.
                    this.ProcessAcceptSocket(e);
                }
            }
            catch (ObjectDisposedException ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "");
            }
        }

        private void ProcessAcceptSocket(SocketAsyncEventArgs e)
        {
            // A failed accept, or one without a socket, is logged and retried. This path re-arms
            // even after Stop, relying on the closed socket to end the loop.
            if (e.SocketError != SocketError.Success || e.AcceptSocket == null)
            {
                Log.Write(LogLevel.WARNING, "Error in Accepting Socket: {0}. Socket Listener= {1}", (e.SocketError == SocketError.Success) ? "AcceptSocket is null" : e.SocketError.ToString(), typeof(SocketListener).FullName);

                // New Accept needed for the next connection
                StartAcceptSocket(e);

                return;
            }

            Socket socket = e.AcceptSocket;

            // Re-arming before the handler runs lets the next connection be accepted while
            // subscribers are still working on this one.
            if (_isListening)
            {
                // New Accept needed for the next connection
                StartAcceptSocket(e);
            }

            // Copying the delegate first means an unsubscribe on another thread cannot null it
            // between the check and the call.
            var local = AcceptSocket;
            if (local != null)
            {
                try
                {
                    // Let the worker know 
                    local(this, new SocketConnectedEventArgs(socket));
                }
                catch (Exception ex)
                {
                    // A handler that throws is treated as not having taken ownership of the
                    // socket, so it is disposed here.
                    Log.WriteException(LogLevel.ERROR, ex, "");

                    try
                    {
                        socket.Dispose();
                    }
                    catch { }
                }
            }
            else
            {
                // there is no worker attached, kill this socket
                try
                {
                    // No subscriber will own the connection, so it is closed instead of leaking.
                    socket.Dispose();
                }
                catch { }
            }
        }

        /// <summary>
        /// This method is the callback method associated with Socket.AcceptAsync operations and is invoked when an asynchronous accept operation completes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SocketListener_Completed(object sender, SocketAsyncEventArgs e)
        {
            ProcessAcceptSocket(e);
        }
    }
}
