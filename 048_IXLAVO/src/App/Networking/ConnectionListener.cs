/*
 * Runs a TCP listener that accepts connections asynchronously through a single reused
 * SocketAsyncEventArgs. Start binds and listens, then begins an accept. Each completed accept,
 * whether it finished inline or later through the Completed callback, goes through ProcessAccept.
 * ProcessAccept re-arms the next accept before it raises Accepted with the new socket. If no
 * subscriber takes the socket, or a subscriber throws, the socket is disposed here. Stop clears
 * the accepting flag and closes the listening socket.
 */
using System;
using System.Net;
using System.Net.Sockets;

using IXLAVO.Logging;

namespace App.Networking
{
    /// <summary>
    ///     Generic none blocking TCP Server
    /// </summary>
    public class ConnectionListener
    {
        #region Class Data

        /// <summary>
        ///     The connected event
        /// </summary>
        public event EventHandler<AcceptedSocketEventArgs> Accepted;

        /// <summary>
        ///     The is accepting
        /// </summary>
        private volatile bool isAccepting;

        /// <summary>
        ///     The listen endpoint
        /// </summary>
        private readonly EndPoint listenEndpoint;

        /// <summary>
        ///     The max connections
        /// </summary>
        private readonly int maxConnections;

        /// <summary>
        ///     The server
        /// </summary>
        private Socket serverSocket;

        /// <summary>
        ///     The socket asynchronous event arguments
        /// </summary>
        private readonly SocketAsyncEventArgs acceptEventArgs = new SocketAsyncEventArgs();
        #endregion
        #region Canonical Methods

        /// <summary>
        ///     [TCP Server]
        /// </summary>
        /// <param name="serverEndpoint">[The server endpoint]</param>
        /// <param name="maxConnectionCount">[The max connections]</param>
        public ConnectionListener(EndPoint serverEndpoint, int maxConnectionCount)
        {
            listenEndpoint = serverEndpoint;
            // This value becomes the Listen backlog, which limits connections that are waiting to
            // be accepted, not the number of open connections.
            maxConnections = maxConnectionCount;
        }

        #endregion
        #region Methods

        /// <summary>
        ///     [The start listening]
        /// </summary>
        public void Start()
        {
            isAccepting = true;
            serverSocket = new Socket(listenEndpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            // Removing the handler before adding it keeps a repeated Start from attaching
            // OnAcceptCompleted twice to the shared event args.
            acceptEventArgs.Completed -= OnAcceptCompleted;
            acceptEventArgs.Completed += OnAcceptCompleted;

            serverSocket.Bind(listenEndpoint);
            // Listen must come after Bind, and both must come before the first AcceptAsync.
            serverSocket.Listen(maxConnections);
            StartAccept(acceptEventArgs);
        }

        /// <summary>
        ///     [The stop listening]
        /// </summary>
        public void Stop()
        {
            // The flag is cleared first, so a completion that races with Close does not start
            // another accept.
            isAccepting = false;
            serverSocket.Close();
        }

        /// <summary>
        ///     [The start accept]
        /// </summary>
        /// <param name="eventArgs">[The socket asynchronous event arguments]</param>
        private void StartAccept(SocketAsyncEventArgs eventArgs)
        {
            try
            {
                // AcceptSocket must be null before reuse, so the framework creates a new socket
                // for the next connection.
                eventArgs.AcceptSocket = null;
                // A false result means the accept finished synchronously and Completed will not
                // fire. It is processed inline instead, so a run of immediate accepts recurses
                // through ProcessAccept and StartAccept on the same stack.
                if (!serverSocket.AcceptAsync(eventArgs))
                {
                    ProcessAccept(eventArgs);
                }
            }
            catch (ObjectDisposedException exception)
            {
                // This is reached when AcceptAsync runs on a listening socket that Stop has
                // already closed.
                Log.WriteException(LogLevel.Error, exception, StringTable.GetString(2607));
            }
        }

        /// <summary>
        ///     [The process accept]
        /// </summary>
        /// <param name="eventArgs">[The socket asynchronous event arguments]</param>
        private void ProcessAccept(SocketAsyncEventArgs eventArgs)
        {
            if (eventArgs.SocketError != SocketError.Success || eventArgs.AcceptSocket == null)
            {
                // A success code with a null AcceptSocket is logged with a fixed string instead of
                // the error code.
                Log.Write(LogLevel.Warning, StringTable.GetString(2674), (eventArgs.SocketError == SocketError.Success ? StringTable.GetString(2725) : eventArgs.SocketError.ToString()), typeof(ConnectionListener).FullName);
                // A failed accept is re-armed without checking isAccepting. After Stop, the
                // pending accept completes with an error, and this call then ends in the
                // ObjectDisposedException path of StartAccept.
                StartAccept(eventArgs);
                return;
            }

            // The socket is captured before StartAccept, because StartAccept resets
            // eventArgs.AcceptSocket to null.
            var socket = eventArgs.AcceptSocket;
            if (isAccepting)
            {
                StartAccept(eventArgs);   //Restart accepting now
            }

            // Copying the event to a local avoids a race with a subscriber that leaves between the
            // null check and the call.
            var handler = Accepted;
            if (handler != null)
            {
                // Handlers run on the accept thread, and the next accept is already pending, so a
                // slow handler does not delay accepting.
                try { handler(this, new AcceptedSocketEventArgs(socket)); }
                catch (Exception e) { Log.WriteException(LogLevel.Error, e, StringTable.GetString(2748)); try { socket.Dispose(); } catch { } }
            }
            else { try { socket.Dispose(); } catch { } }
        }

        /// <summary>
        ///     [The on accept completed]
        /// </summary>
        /// <param name="sender">[The remote object]</param>
        /// <param name="eventArgs">[The socket asynchronous event arguments]</param>
        private void OnAcceptCompleted(object sender, SocketAsyncEventArgs eventArgs)
        {
            // Asynchronous completions take the same path as synchronous ones.
            ProcessAccept(eventArgs);
        }

        #endregion
    }
}
