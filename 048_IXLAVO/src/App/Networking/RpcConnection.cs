/*
 * Carries length-prefixed frames over a connected socket on behalf of the RPC layer. Attach takes
 * the socket and prepares a background receive thread, and StartReceiving must then be called once
 * to start it. Send writes an 8-byte header built by SocketConnection and the payload in one
 * gathered call. The receive loop reads a header, parses the frame length, reads exactly that many
 * bytes and raises FrameReceived on the receive thread. When the loop ends for any reason, it
 * closes the socket and raises Disconnected.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using IXLAVO.Logging;
using IXLAVO.RPC;

namespace App.Networking
{
    /// <summary>
    /// A client connected via IXLAVO.RPC from the others side.
    /// </summary>
    public class RpcConnection
    {
        #region Class Data

        /// <summary>
        /// The socket to the other side.
        /// </summary>
        private Socket socket;

        /// <summary>
        /// The thread reading all incoming data.
        /// </summary>
        private Thread receiveThread;

        /// <summary>
        /// The initial buffer size used while reading a frame; the buffer grows as data arrives.
        /// </summary>
        private const int InitialFrameBufferSize = 64 * 1024;
        #endregion
        #region Events

        /// <summary>
        /// The frame received event.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> FrameReceived;
        /// <summary>
        /// The disconnected event.
        /// </summary>
        public event EventHandler Disconnected;
        #endregion

        #region Properties

        /// <summary>
        /// The local EndPoint of this instance.
        /// </summary>
        public EndPoint LocalEndPoint { get; private set; }

        /// <summary>
        /// The remote EndPoint of this instance.
        /// </summary>
        public EndPoint RemoteEndPoint { get; private set; }

        /// <summary>
        /// Are we connected with the other RPC client?
        /// </summary>
        public bool IsConnected => socket != null && socket.Connected;
        #endregion
        #region Methods

        /// <summary>
        /// Establish this instance as a connected client.
        /// </summary>
        /// <param name="clientSocket">The client socket.</param>
        public void Attach(Socket clientSocket)
        {
            // The thread is only created here. Starting it is left to StartReceiving, so handlers
            // can subscribe before any frame arrives.
            receiveThread = new Thread(ReceiveLoop);
            receiveThread.IsBackground = true;
            
            socket = clientSocket;
            
            // A send that blocks for more than 30 seconds fails, and Send then closes the socket.
            socket.SendTimeout = 30000;
            LocalEndPoint = socket.LocalEndPoint;
            RemoteEndPoint = socket.RemoteEndPoint;
        }

        /// <summary>
        /// Starts the connected client by starting the reading thread.
        /// </summary>
        internal void StartReceiving()
        {
            // Attach must have run first, and a Thread can only be started once.
            receiveThread.Start();
        }
        /// <summary>
        /// Sends the specified buffer as one frame to the other RPC client.
        /// </summary>
        /// <param name="buffer">The buffer, containing all data to send.</param>
        /// <param name="offset">The offset within the specified buffer, where the data to send begins.</param>
        /// <param name="count">The amount of bytes to send.</param>
        /// <exception cref="NoRPCConnectionException">Thrown if the other RPC connection has not established.</exception>
        public void Send(byte[] buffer, int offset, int count)
        {
            if (!socket.Connected)
            {
                throw new NoRPCConnectionException();
            }

            var clientFrameHeader = new byte[8];
            // The header encodes only the payload length, count, not the offset.
            SocketConnection.WriteHeader(clientFrameHeader, count);

            // Header and payload are passed as two segments of one Send call, so no combined
            // buffer is built.
            var l = socket.Send(new ArraySegment<byte>[]
            {
                new ArraySegment<byte>(clientFrameHeader),
                new ArraySegment<byte>(buffer, offset, count)
            }, SocketFlags.None, out SocketError sendError);
            // A short send is treated like an error, because a partial frame would leave the
            // stream out of step with the receiver's framing.
            if (sendError != SocketError.Success || l != clientFrameHeader.Length + count)
            {
                socket.Close();
                throw new NoRPCConnectionException();
            }
        }

        /// <summary>
        /// Closes this RPC connection.
        /// </summary>
        public void Close()
        {
            // This guards against Close being called before Attach.
            if (socket == null)
            {
                return;
            }

            socket.Close();

            Log.Write(LogLevel.Debug, StringTable.GetString(2807), RemoteEndPoint, LocalEndPoint);
        }

        /// <summary>
        /// THe receive thread.
        /// </summary>
        private void ReceiveLoop()
        {
            try
            {
                // Each pass reads exactly one frame. A clean close or a failed read in the helpers
                // breaks out, and an exception leaves through the catch below.
                while (socket.Connected)
                {
                    byte[] frameHeader = new byte[8];
                    if (!ReceiveExact(socket, frameHeader, 0, frameHeader.Length))
                    {
                        break;
                    }

                    // A header that cannot be parsed, or a negative length, throws. The throw is
                    // logged by the catch and still reaches the disconnect cleanup.
                    if (!SocketConnection.TryReadHeader(frameHeader, out int frameLength) || frameLength < 0)
                    {
                        throw new InvalidFrameHeaderException();
                    }

                    // A length of 0 yields an empty array, which is still delivered as a frame.
                    byte[] frameData = ReceiveFrame(socket, frameLength);
                    if (frameData == null)
                    {
                        break;
                    }

                    // Handlers run synchronously on the receive thread, so the next frame is not
                    // read until they return, and an exception from a handler ends the connection.
                    OnFrameReceived(frameData);
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, StringTable.GetString(2898));
            }

            try
            {
                if (socket != null)
                {
                    // The helpers may already have closed the socket on a failed read, in which
                    // case the shutdown is skipped.
                    if (socket.Connected)
                    {
                        socket.Shutdown(SocketShutdown.Both);
                        socket.Close();
                    }
                }

                // Disconnected fires exactly once per receive loop, with null event args.
                Disconnected?.Invoke(this, null);
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, StringTable.GetString(2977));
            }
        }

        /// <summary>
        /// Process incoming data.
        /// </summary>
        /// <param name="buffer">The payload, containing data such as CallId, ArgumentCount, InvokePayload, etc.</param>
        private void OnFrameReceived(byte[] buffer)
        {
            var handler = FrameReceived;
            if (handler == null)
            {
                return;
            }
            handler(this, new DataReceivedEventArgs(buffer));
        }

        /// <summary>
        /// Receives one frame of the specified length, growing the buffer as data arrives.
        /// </summary>
        /// <param name="source">The socket to read from.</param>
        /// <param name="length">The length of the frame.</param>
        /// <returns>The frame data, or null if the connection ended before the frame was complete.</returns>
        private static byte[] ReceiveFrame(Socket source, int length)
        {
            // The buffer starts at no more than 64 KB, so a large declared length is not allocated
            // in full before its data arrives.
            var buffer = new byte[Math.Min(length, InitialFrameBufferSize)];
            int received = 0;
            while (received < length)
            {
                if (received == buffer.Length)
                {
                    // Doubling is done in long to avoid int overflow and is capped at the frame
                    // length. For length 200,000: 65,536 bytes are read, then the buffer grows to
                    // 131,072 and to 200,000, and the remaining 68,928 bytes fill it.
                    Array.Resize(ref buffer, (int)Math.Min(length, buffer.Length * 2L));
                }

                // Each pass fills the buffer to its current size, so a resize is only needed once
                // it is full.
                int count = buffer.Length - received;
                if (!ReceiveExact(source, buffer, received, count))
                {
                    // ReceiveExact has already closed the socket when it returns false.
                    return null;
                }
                received += count;
            }
            return buffer;
        }

        /// <summary>
        /// Receives all bytes with the specified size.
        /// </summary>
        /// <param name="source">The socket to read from.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The starting point to begin at, writing into the buffer.</param>
        /// <param name="count">The amount of data to read.</param>
        /// <returns>true if we exactly read the amount of bytes we needed, else false</returns>
        private static bool ReceiveExact(Socket source, byte[] buffer, int offset, int count)
        {
            int i = 0;
            while (i < count)
            {
                // Receive may return fewer bytes than requested, so the loop keeps reading until
                // count bytes have arrived.
                int length = source.Receive(buffer, offset + i, count - i, SocketFlags.None, out SocketError socketError);
                i += length;
                // A return of 0 means the peer closed the connection. Either that or an error
                // closes the socket and reports failure, and the partly filled buffer is
                // abandoned.
                if (socketError != SocketError.Success || length == 0)
                {
                    source.Close();
                    return false;
                }
            }
            // A count of 0 returns true without reading.
            return true;
        }
        #endregion
    }
}
