/*
 * Wraps a connected socket with a background thread that reads length-prefixed frames and raises
 * DataReceived for each one. AttachSocket must be called first, to create the thread and record
 * the endpoints; StartReceiving then starts the thread. Each frame is an 8-byte header, packed and
 * unpacked by FramedConnection, followed by the body. Send writes a header and payload from the
 * caller's thread. When the read loop ends for any reason, the thread shuts the socket down if it
 * is still connected and raises Disconnected.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Logging;
using System.Diagnostics;

namespace IXLAVO.RPC.Sockets
{
    public class ThreadFramedConnection
    {
        /// <summary>
        /// Event raised when packet of data is recived on this connection
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> DataReceived;

        /// <summary>
        /// Event raised when this connection is disconnected.
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// Underlying socket connection.
        /// </summary>
        Socket _socket = null;

        /// <summary>
        /// Thread that handles recieveing data asynchronously
        /// </summary>
        Thread _commThread = null;

        /// <summary>
        /// Gets the endpoint of the local connection.
        /// </summary>
        public EndPoint LocalEndPoint
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the endpoint of the remote connection.
        /// </summary>
        public EndPoint RemoteEndPoint
        {
            get;
            private set;
        }

        /// <summary>
        /// Checks wether the this connection is still connected.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // False before AttachSocket and after the socket closes. Connected reflects only
                // the last socket operation.
                return _socket != null && _socket.Connected;
            }
        }


        public ThreadFramedConnection()
        {
        }

        /// <summary>
        /// Attach an existing Socket connection.
        /// </summary>
        /// <param name="socket"></param>
        public void AttachSocket(Socket socket)
        {
            // Created here but not started, so handlers can be attached before StartReceiving
            // begins delivering data.
            _commThread = new Thread(CommThreadReadProc);
            _commThread.IsBackground = true;

            _socket = socket;
            // A send blocked for 30000 ms fails with a timeout instead of hanging the caller.
            _socket.SendTimeout = 30000;

            LocalEndPoint = _socket.LocalEndPoint;
            RemoteEndPoint = _socket.RemoteEndPoint;
        }

        /// <summary>
        /// Internal Method: This method is called after AttachSocket to indicate we are ready to start the threads.
        /// </summary>
        internal void StartReceiving()
        {
            _commThread.Start();
        }

        /// <summary>
        /// Sends a message to the end point.
        /// </summary>
        /// <param name="buffer"></param>
        public void Send(byte[] buffer, int offset, int length)
        {
            // Throws NullReferenceException if AttachSocket has not been called.
            if (!_socket.Connected)
                throw new NoRPCConnectionException();

            byte[] netSize = new byte[8];

            FramedConnection.PackMessageSize(netSize, length);

            SocketError error;

            // The header and payload go out as two segments in one gather send, so no combined
            // buffer is allocated.
            _socket.Send(new ArraySegment<byte>[] { new ArraySegment<byte>(netSize), new ArraySegment<byte>(buffer, offset, length) }, SocketFlags.None, out error);

            // A failed send surfaces as SocketException carrying the socket error code.
            if (error != SocketError.Success)
                throw new SocketException((int)error);
        }

        /// <summary>
        /// Terminates this connection.
        /// </summary>
        public void Close()
        {
            // Safe to call before AttachSocket. Calling it again closes an already closed socket
            // and logs once more.
            if (_socket == null)
                return;

            _socket.Close();
            Log.Write(LogLevel.MESSAGE, "Connection closed {0} <-> {1}", RemoteEndPoint, LocalEndPoint);
        }

        void CommThreadReadProc()
        {
            // Lets just wrap this whole thing in a big trap since this thread should just die if anything happens
            try
            {
                // RecieveBytes closes the socket on failure, so Connected turning false also ends
                // this loop.
                while (_socket.Connected)
                {
                    // Lets read out the size
                    byte[] netSize = new byte[8];

                    // False means the peer closed the connection or a receive failed, and the
                    // socket has already been closed.
                    if (!RecieveBytes(_socket, netSize, 0, netSize.Length))
                        break;

                    int messageSize;
                    if (!FramedConnection.UnpackMessageSize(netSize, out messageSize))
                    {
                        // Thrown into the catch below, which logs it and ends the thread, leading
                        // to the disconnect handling.
                        throw new InvalidFrameHeaderException();
                    }

                    // Now lets read out the message

                    byte[] buffer;

                    // The buffer returned is exactly messageSize long. A zero size yields an empty
                    // buffer and still raises DataReceived.
                    if (!ReceiveMessage(_socket, messageSize, out buffer))
                        break;

                    HandlePacket(buffer);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.DEBUG, ex, "");
            }

            // If we are here then this comm thread is dead, we should raise the Disconnected event
            try
            {
                // Skipped when a receive failure has already closed the socket; Disconnected is
                // raised in either case.
                if (_socket != null && _socket.Connected)
                {
                    _socket.Shutdown(SocketShutdown.Both);
                    _socket.Close();
                }

                // Raised with null event arguments, on the communication thread.
                Disconnected?.Invoke(this, null);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.DEBUG, ex, "");
            }
        }

        /// <summary>
        /// This method is called when we have recieved a specific amount of data on the message.
        /// </summary>
        /// <param name="buffer"></param>
        private void HandlePacket(byte[] buffer)
        {
            // Runs on the communication thread, so a slow handler delays reading the next frame.
            DataReceived?.Invoke(this, new DataReceivedEventArgs(buffer));
        }

        /// <summary>
        /// Receives a message of the given length, growing the buffer as data actually arrives
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="length"></param>
        /// <param name="buffer"></param>
        static bool ReceiveMessage(Socket socket, int length, out byte[] buffer)
        {
            // Caps the first allocation so a large size in a header does not reserve the whole
            // body before any bytes arrive.
            const int initialSize = 64 * 1024;

            // Example for length 200,000: the buffer starts at 65,536 and is filled, then grows to
            // 131,072. It then grows to min(262,144, 200,000) = 200,000, and the last 68,928 bytes
            // are read.
            buffer = new byte[Math.Min(length, initialSize)];
            int received = 0;

            while (received < length)
            {
                // Grows only when the current buffer is full. The long cast keeps the doubling
                // from overflowing int before the cap to length applies.
                if (received == buffer.Length)
                    Array.Resize(ref buffer, (int)Math.Min((long)buffer.Length * 2, length));

                // Reads exactly the rest of the current buffer. RecieveBytes either fills it
                // completely or returns false, so adding the whole chunk to received is exact.
                int chunk = buffer.Length - received;

                if (!RecieveBytes(socket, buffer, received, chunk))
                    return false;

                received += chunk;
            }

            return true;
        }

        /// <summary>
        /// This method will just ensure the speicifed about of data is recieved on the connection
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        static bool RecieveBytes(Socket socket, byte[] buffer, int offset, int length)
        {
            // Counts bytes relative to offset, because Receive may return fewer bytes than asked
            // for.
            int currentOffset = 0;
            while (currentOffset < length)
            {
                SocketError error;

                int bytes = socket.Receive(buffer, offset + currentOffset, length - currentOffset, SocketFlags.None, out error);
                currentOffset += bytes;

                // Zero bytes means the peer closed the connection. The socket is closed here, so
                // callers only need to stop reading.
                if (error != SocketError.Success || bytes == 0)
                {
                    socket.Close();
                    return false;
                }
            }

            return true;
        }
    }
}
