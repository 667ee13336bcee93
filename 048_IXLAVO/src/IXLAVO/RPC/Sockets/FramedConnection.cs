/*
 * Sends and receives length-prefixed messages over a TCP socket using SocketAsyncEventArgs.
 * Outgoing messages are wrapped in frames and queued, and only the caller that finds the queue
 * empty starts transmitting; completion callbacks then drain the rest of the queue in order.
 * Incoming bytes go through a FrameReader that keeps its state across reads, and each finished
 * frame body is raised through DataReceived. Send and receive paths share m_syncMessageTx, which
 * guards the queue and the socket and also wakes WaitForTxQueueEmpty. Any socket error, a
 * zero-byte read or an exception ends in Close, which raises Disconnected.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace IXLAVO.RPC.Sockets {
    public class FramedConnection {
        /// <summary>
        /// Size of the single receive buffer attached to m_receiveArgs, so one socket read delivers
        /// at most this many bytes, header bytes included.
        /// </summary>
        public const int RECEIVE_BUFFER_BYTES = 1468;
        /// <summary>
        /// The header holds the payload length as 4 big-endian bytes followed by its bitwise
        /// complement in 4 more bytes, so a corrupted or misaligned header can be detected.
        /// </summary>
        public const int LENGTH_PREFIX_BYTES = 8;

        private Socket m_socket;
        private SocketAsyncEventArgs m_receiveArgs;
        private SocketAsyncEventArgs m_sendArgs;
        private DateTimeOffset m_timeLastReceived;
        private EndPoint m_localEndpoint;
        private EndPoint m_remoteEndpoint;
        private bool m_closing;

        /// <summary>
        /// Guards m_socket, m_txQueue and the parser reset in Close, and is also the monitor that
        /// WaitForTxQueueEmpty waits on.
        /// </summary>
        private object m_syncMessageTx = new object();
        /// <summary>
        /// The head of the queue is the frame being sent right now; it is dequeued only after its
        /// last byte has been transferred.
        /// </summary>
        private Queue<Frame> m_txQueue = new Queue<Frame>();
        /// <summary>
        /// Keeps its state between socket reads, because a frame can be split across reads and one
        /// read can hold several frames.
        /// </summary>
        private FrameReader m_msgParser = new FrameReader();
        private string m_logName = "";
        private DateTimeOffset m_timeStarted = DateTimeOffset.Now;
        /// <summary>
        /// Earliest UTC time at which another queue-overload warning may be logged.
        /// </summary>
        private DateTime m_timeNextTxQueueFull = DateTime.MinValue;

        /// <summary>
        /// One outgoing message, copied into its own buffer with the 8-byte header in front, so the
        /// caller may reuse its array as soon as Send returns.
        /// </summary>
        private sealed class Frame {
            internal int payloadLength;
            internal byte[] payload;
            internal string logDescription;

            internal Frame(byte[] msg, int startingOffset, int msgLength, string toSendLogDesc) {
                // For a 5-byte message the buffer is 13 bytes: header at 0..7 and payload at
                // 8..12.
                this.payload = new byte[LENGTH_PREFIX_BYTES + msgLength];
                this.logDescription = toSendLogDesc;
                PackMessageSize(payload, msgLength);
                payloadLength = msgLength;
                //Frame the data so the recipient knows where it ends
                Array.Copy(msg, startingOffset, payload, LENGTH_PREFIX_BYTES, msgLength);
            }

            public override string ToString() {
                return string.Format("{0} ({1} bytes)", logDescription, payloadLength);
            }
        }

        /// <summary>
        /// Builds one incoming frame at a time: first the 8 header bytes, then exactly
        /// expectedLength body bytes.
        /// </summary>
        private sealed class FrameReader {
            internal int bytesRead;
            internal int expectedLength;
            internal byte[] frameBody;
            internal byte[] header = new byte[LENGTH_PREFIX_BYTES];

            /// <summary>
            /// Returns how many bytes of msg were used, never more than the rest of the current
            /// frame, so the caller can pass the remainder to the next frame. An invalid header
            /// throws InvalidFrameHeaderException.
            /// </summary>
            public int ConsumeBytes(byte[] msg, int startingOffset, int length) {
                int nConsumed = 0;
                if (bytesRead < LENGTH_PREFIX_BYTES) {
                    //Read Header
                    int needed = Math.Min(length, LENGTH_PREFIX_BYTES - bytesRead);
                    Array.Copy(msg, startingOffset, header, bytesRead, needed);
                    nConsumed += needed;
                    bytesRead += needed;
                    startingOffset += needed;
                    length -= needed;

                    // Only part of the header has arrived; the remaining header bytes come with
                    // the next read.
                    if (bytesRead < LENGTH_PREFIX_BYTES)
                        return needed;

                    //Read the payload length; the body buffer grows as the payload actually arrives
                    if (FramedConnection.UnpackMessageSize(header, out expectedLength) && expectedLength >= 0)
                        frameBody = new byte[Math.Min(expectedLength, RECEIVE_BUFFER_BYTES)];
                    else
                        throw new InvalidFrameHeaderException();
                }

                // bytesRead counts header bytes too, so subtracting the header size gives the
                // offset within the body.
                int bodyRead = bytesRead - LENGTH_PREFIX_BYTES;
                int reallyCopied = Math.Min(length, expectedLength - bodyRead); //Never read past payload size in the next socket read
                EnsureBodyCapacity(bodyRead + reallyCopied);
                Array.Copy(msg, startingOffset, frameBody, bodyRead, reallyCopied);
                bytesRead += reallyCopied;
                nConsumed += reallyCopied;
                return nConsumed;
            }

            /// <summary>
            /// Grows the body by doubling, capped at expectedLength, unless more is needed at once.
            /// Example: expectedLength 4000 with a 1468-byte body and 2936 bytes needed gives
            /// min(2936, 4000) = 2936; then 4000 needed gives max(4000, min(5872, 4000)) = 4000.
            /// </summary>
            private void EnsureBodyCapacity(int needed) {
                if (frameBody.Length >= needed)
                    return;
                // The long cast stops the doubling from overflowing int before the cap is applied.
                int newSize = Math.Max(needed, (int)Math.Min((long)frameBody.Length * 2, expectedLength));
                Array.Resize(ref frameBody, newSize);
            }

            public bool IsFrameComplete() {
                // A zero-length frame counts as complete straight after its header, because
                // frameBody is then an empty array, not null.
                return !HasNoPayload() && bytesRead - LENGTH_PREFIX_BYTES == expectedLength;
            }

            public bool HasNoPayload() {
                return frameBody == null; //null on startup or when the caller has taken ownership of the buffer
            }

            /// <summary>
            /// Setting frameBody to null lets the array already passed to DataReceived stay with
            /// the handler instead of being overwritten by the next frame.
            /// </summary>
            public void Reset() {
                frameBody = null;
                bytesRead = 0;
                expectedLength = 0;
            }
        }

        public FramedConnection() {
        }

        public string LogName {
            get { return m_logName; }
            set { m_logName = value; }
        }

        internal string GetLogPrefix() {
            return String.Format("TCP '{0}' Ep: {1}", LogName, RemoteEndPoint);
        }
        internal string GetStatusReport() {
            return GetLogPrefix() + " Tx: " + Misc.SmartFormatBytes((ulong)TxCount) + " Rx: " + Misc.SmartFormatBytes((ulong)RxCount) + " Start: " + Misc.formatTimeSpan(DateTimeOffset.Now - TimeStarted)+" Recv: "+Misc.formatTimeSpan(DateTimeOffset.Now - TimeLastReceived)+" ago";
        }

        public long TxCount { get; private set; }

        public long RxCount { get; private set; }

        public DateTimeOffset TimeStarted {
            get { return m_timeStarted; }
            private set { m_timeStarted = value; }
        }
        public DateTimeOffset TimeLastReceived {
            get { return m_timeLastReceived; }
            private set { m_timeLastReceived = value; }
        }

        public event EventHandler<DataReceivedEventArgs> DataReceived;

        public event EventHandler Disconnected;

        public EndPoint LocalEndPoint {
            get { return m_localEndpoint; }
            private set { m_localEndpoint = value; }
        }

        public EndPoint RemoteEndPoint {
            get { return m_remoteEndpoint; }
            private set { m_remoteEndpoint = value; }
        }

        /// <summary>
        /// Reads Socket.Connected under the same lock that Close uses, so it cannot see a socket
        /// halfway through teardown.
        /// </summary>
        public bool IsConnected {
            get {
                lock (m_syncMessageTx) {
                    return m_socket != null && m_socket.Connected;
                }
            }
        }
        /// <summary>
        /// Socket.Connected reflects the most recent I/O, so a zero-timeout write poll is done
        /// first to refresh it. Unlike IsConnected, this takes no lock.
        /// </summary>
        public bool Connected {
            get {
                if (null == m_socket)
                    return false;
                m_socket.Poll(0, SelectMode.SelectWrite);
                return m_socket.Connected;
            }
        }

        public bool IsClosing { get { return m_closing; } internal set { m_closing = value; } }
      
        /// <summary>
        /// Closes any socket already attached, which also raises Disconnected for it, then builds
        /// new event args and starts receiving at once. DataReceived handlers should be attached
        /// before this call.
        /// </summary>
        public void AttachSocket(Socket socket) {
            Close();
            m_receiveArgs = new SocketAsyncEventArgs();
            m_sendArgs = new SocketAsyncEventArgs();
            m_receiveArgs.Completed += _receiveArgs_Completed;
            m_sendArgs.Completed += _sendArgs_Completed;

            m_socket = socket;
            LocalEndPoint = m_socket.LocalEndPoint;
            RemoteEndPoint = m_socket.RemoteEndPoint;

            m_receiveArgs.SetBuffer(new byte[RECEIVE_BUFFER_BYTES], 0, RECEIVE_BUFFER_BYTES);
            StartAsyncReceive(m_receiveArgs);
        }

        /// <summary>
        /// Safe to call more than once: after the first call m_socket is null and later calls
        /// return at once. Error paths on both send and receive rely on this.
        /// </summary>
        public void Close() {
            lock (m_syncMessageTx) {
                if (m_socket == null) {
                    return;
                }
                m_socket.Close();
                IXLAVO.Logging.Log.Write(LogLevel.NOTICE, "Closed {0} local:{1}", GetLogPrefix(), LocalEndPoint);

                // Pending frames are dropped and a half-read frame is discarded, so a later
                // AttachSocket starts with an empty queue and a clean parser.
                m_txQueue.Clear();
                m_msgParser.Reset();

                if (m_receiveArgs != null) {
                    m_receiveArgs.Completed -= _receiveArgs_Completed;
                    m_receiveArgs.Dispose();
                    m_receiveArgs = null;
                }
                if (m_sendArgs != null) {
                    m_sendArgs.Completed -= _sendArgs_Completed;
                    m_sendArgs.Dispose();
                    m_sendArgs = null;
                }
                // m_socket is still non-null here, so Disconnected is raised while the lock is
                // held; handlers run on the thread that called Close.
                if (m_socket != null) {
                    Disconnected?.Invoke(this, null);
                    m_socket = null;
                }
                Monitor.Pulse(m_syncMessageTx); //unblock WaitForTxQueueEmpty
            }
        }

        /// <summary>
        /// The frame is built outside the lock. Only the caller that makes the queue length 1
        /// starts sending; later callers just enqueue and completeSend picks their frames up in
        /// order. Errors after sending has started are not thrown back to the caller; they close
        /// the connection.
        /// </summary>
        public void Send(byte[] buffer, int offset,int length, string toSendLogDesc) {
            Frame item = new Frame(buffer,offset,length, toSendLogDesc);

            bool start;
            lock (m_syncMessageTx) {
                if (m_socket == null) {
                    throw new NoRPCConnectionException();
                }
                m_txQueue.Enqueue(item);
                if (1 == m_txQueue.Count)
                    start = true;//start transmit msg thread
                else
                    start = false; //already started, will pick our new msg up when its time
                CheckForTxQueueOverload();
            }
            // SendAsync returns false when it completed synchronously, and then Completed is not
            // raised, so those completions must be handled in this loop.
            if (start) {
                m_sendArgs.SetBuffer(item.payload,0, item.payload.Length);
                //Initiate first send, callback will start more
                bool completedSync = !m_socket.SendAsync(m_sendArgs);
                while (completedSync 
                    && m_sendArgs.BytesTransferred > 0 //completed send
                    && SocketError.Success == m_sendArgs.SocketError //Send succeeded
                    ) {
                    if (m_sendArgs.BytesTransferred > m_sendArgs.Count) {
                        throw new Exception(); //Unexpected
                    } else {
                        if(!completeSend(m_sendArgs))
                            return; //thread ending
                        completedSync = !m_socket.SendAsync(m_sendArgs);
                    }
                }
                // Reached when a synchronous completion moved zero bytes or failed; a pending
                // operation is finished by _sendArgs_Completed instead.
                if (completedSync) {
                    EndWithError(m_sendArgs.SocketError);
                }
            }
        }

        /// <summary>
        /// The limit is read from the registry on every Send and defaults to 15 queued frames. The
        /// warning lists at most the first 10 frames and repeats no more than once every 10
        /// seconds.
        /// </summary>
        private void CheckForTxQueueOverload() {
            int TX_QUEUE_MAXMSG_COUNT = (int)RegistryHelper.GetValueSetDefault(Registry.LocalMachine, IRDefaults.REG_SUBKEY_BASE, "TCPQueueMsgMax", 15);

            if (m_txQueue.Count >= TX_QUEUE_MAXMSG_COUNT && DateTime.UtcNow > m_timeNextTxQueueFull) {
                //Only when its very backed up
                string nextMsgNames = string.Join("\n  ", m_txQueue.Take(10).Select(txMsg => txMsg.ToString()));
                Log.Write(LogLevel.WARNING, string.Format("{0} Having trouble sending {1} msgs with {2}...\n  {3}...", GetLogPrefix(), m_txQueue.Count, Misc.SmartFormatBytes((ulong)TxCount), nextMsgNames));

                m_timeNextTxQueueFull = DateTime.UtcNow.AddSeconds(10); //but not too often
            }
        }

        /// <summary>
        /// Stalls current thread until the given timeout, or until Tx queue becomes empty. 
        /// </summary>
        /// <param name="timeOutMs"></param>
        /// <returns>true if wait completed naturally, false if timeout</returns>
        public bool WaitForTxQueueEmpty(int timeOutMs) {
            // Waits for a single pulse, from completeSend when the queue empties or from Close,
            // then reports whether the queue is empty. Because Close clears the queue, this also
            // returns true after a disconnect.
            lock (m_syncMessageTx) {
                if (m_txQueue.Count > 0) {
                    Monitor.Wait(m_syncMessageTx, timeOutMs);
                }
                return m_txQueue.Count == 0;
            }
        }

        /// <summary>
        /// Raised only for sends that completed asynchronously. It keeps sending the current or
        /// next frame until an operation goes pending, the queue empties, or an error or zero-byte
        /// send ends the connection.
        /// </summary>
        private void _sendArgs_Completed(object sender, SocketAsyncEventArgs args) {
            try {
                if (args != null) {
                    if (SocketAsyncOperation.Send == args.LastOperation) {
                        bool endLoop = true;
                        while (endLoop 
                            && args.BytesTransferred > 0 //completed read
                            && SocketError.Success == args.SocketError //Read succeeded
                            ) {
                            if (!completeSend(args))
                                return; //thread ending

                            //This method is only re-called only when the op completed asynchronously
                            endLoop = !m_socket.SendAsync(args); //start async again
                        }
                        if (endLoop && (args.BytesTransferred <= 0 //completed 0 bytes, remote disconnect (endLoop false: the next operation is pending, its callback checks it)
                            || SocketError.Success != args.SocketError //Something else
                            )) {
                            //most of this class is asynchronous, so even though the caller does "Send..." errors from this path wont propagate up back to the caller
                            EndWithError(args.SocketError);
                        }
                    }
                }
            }
            catch (Exception ex) {
                EndWithError(ex);
            }
        }

        /// <summary>
        /// Returns true when args has been set up for another send, either the rest of a partly
        /// sent frame or the next queued frame, and false when the queue is now empty.
        /// </summary>
        private bool completeSend(SocketAsyncEventArgs args) {
            //Really did some data
            TxCount += args.BytesTransferred;

            // Example: a 13-byte frame sent from offset 0 with 9 bytes transferred gives sentEnd
            // 9, so the buffer is moved to offset 9 with 4 bytes left.
            int sentEnd = args.Offset + args.BytesTransferred;
            if (sentEnd < args.Buffer.Length) { //Only have sent part of the msg
                Log.Write(LogLevel.WARNING, "{0} The kernel let us send only {1} of {2} bytes in one call", GetLogPrefix(), args.BytesTransferred, args.Buffer.Length);
                args.SetBuffer(sentEnd, args.Buffer.Length - sentEnd);
                return true;//so need to call send again with the remainder of the data
            }
            else {
                lock (m_syncMessageTx) {
                    // Removes the frame that was just finished; the next frame stays at the head
                    // of the queue while it is being sent.
                    m_txQueue.Dequeue();
                    if (m_txQueue.Count > 0) {
                        //Start next msg send
                        Frame nextMsg = m_txQueue.Peek();
                        args.SetBuffer(nextMsg.payload, 0, nextMsg.payload.Length);
                        return true;//so need to call send again with the next msg
                    }
                    else {
                        Monitor.Pulse(m_syncMessageTx); //unblock WaitForTxQueueEmpty
                        return false; //nothing in queue
                    }
                }
            }
        }

        /// <summary>
        /// Receives synchronously completed reads in a loop until one goes pending, so
        /// _receiveArgs_Completed handles the rest.
        /// </summary>
        private void StartAsyncReceive(SocketAsyncEventArgs args) {
            try {
                if (args == null) {
                    return;
                }
                bool completedSync = false;
                while ((completedSync = !m_socket.ReceiveAsync(args)) //started async
                    && args.BytesTransferred > 0 //completed read
                    && SocketError.Success == args.SocketError //Read succeeded
                    ) {
                    CompleteReceive(args);
                }
                // A synchronous zero-byte read, meaning the remote side closed, or a failed read
                // ends the connection.
                if (completedSync) {
                    EndWithError(args.SocketError);
                }
            }
            catch (Exception ex) {
                EndWithError(ex);
            }
        }

        /// <summary>
        /// Handles a receive that completed asynchronously, then keeps posting receives and
        /// handling synchronous completions inline until one goes pending.
        /// </summary>
        private void _receiveArgs_Completed(object sender, SocketAsyncEventArgs args) {
            try {
                if (args == null) {
                    return;
                }
                if (args.LastOperation == SocketAsyncOperation.Receive) {

                    bool endLoop = true;
                    while (endLoop 
                        && args.BytesTransferred > 0 //completed read
                        && SocketError.Success == args.SocketError //Read succeeded
                        ) {
                        CompleteReceive(args);

                        //This method is only re-called only when the op completed asynchronously
                        endLoop = !m_socket.ReceiveAsync(args); //start async again
                    }
                    if (endLoop && (args.BytesTransferred <= 0 //completed 0 bytes, remote disconnect (endLoop false: the next operation is pending, its callback checks it)
                        || SocketError.Success != args.SocketError //Something else
                        )) {
                        //most of this class is asynchronous, so even though the caller does "Send..." errors from this path wont propagate up back to the caller
                        EndWithError(args.SocketError);
                    }
                }
            }
            catch (Exception ex) {
                EndWithError(ex);
            }
        }

        /// <summary>
        /// Feeds the whole received chunk to the parser. One chunk may finish several frames or
        /// only part of one.
        /// </summary>
        private void CompleteReceive(SocketAsyncEventArgs args) {
            //Statistics
            RxCount += args.BytesTransferred;
            m_timeLastReceived = DateTimeOffset.Now;

            //Parse out messages            
            int nArgBufferPos = 0;
            // ConsumeBytes is called only with at least one byte remaining, and each call advances
            // the position by the bytes it used.
            while (nArgBufferPos < args.BytesTransferred) { //while not end of buffer
                nArgBufferPos +=
                    m_msgParser.ConsumeBytes(
                        args.Buffer, 
                        nArgBufferPos, 
                        args.BytesTransferred - nArgBufferPos //remaining
                     );
                // DataReceived runs on the socket callback thread before the next read is posted,
                // so a slow handler delays receiving.
                if (m_msgParser.IsFrameComplete()) {
                    queueReceivedMsg(m_msgParser.frameBody);
                    m_msgParser.Reset();
                }
            }
            //Have taken all the data out of Args.Buffer, ready to receive into it again
            args.SetBuffer(0, args.Buffer.Length);
        }

        /// <summary>
        /// Handlers receive the parser's own body array, which Reset afterwards releases, so the
        /// handler may keep it.
        /// </summary>
        private void queueReceivedMsg(byte[] msgData) {
            DataReceived?.Invoke(this, new DataReceivedEventArgs(msgData));
        }

        /// <summary>
        /// A zero-byte read reports Success, so a graceful remote close closes the connection
        /// without an error log. The log level drops to DEBUG once IsClosing is set.
        /// </summary>
        private void EndWithError(SocketError error) {
            if (error != SocketError.Success) {
                Log.Write(IsClosing ? LogLevel.DEBUG : LogLevel.ERROR, "{0} Ended with SocketError {1}, Close()ing ({2})", GetLogPrefix(), error, typeof(FramedConnection).FullName);
            }
            Close();
        }

        /// <summary>
        /// Covers exceptions from the socket calls, frame parsing and DataReceived handlers; all of
        /// them close the connection.
        /// </summary>
        private void EndWithError(Exception ex) {
            Log.WriteException(LogLevel.ERROR, ex, "{0} Ended with Exception {1}, Close()ing ({2})", GetLogPrefix(), ex.GetType(), typeof(FramedConnection).FullName);
            Close();
        }

        /// <summary>
        /// Writes into dest[0..7] only, so dest must hold at least 8 bytes. Example: size 5 gives
        /// 00 00 00 05 FF FF FF FA.
        /// </summary>
        public static void PackMessageSize(byte[] dest, int nMsgSize) {
            int nMsgSizeInv = ~nMsgSize;
            dest[0] = (byte)((nMsgSize >> 24) & 0xFF);
            dest[1] = (byte)((nMsgSize >> 16) & 0xFF);
            dest[2] = (byte)((nMsgSize >> 8) & 0xFF);
            dest[3] = (byte)((nMsgSize) & 0xFF);
            dest[4] = (byte)((nMsgSizeInv >> 24) & 0xFF);
            dest[5] = (byte)((nMsgSizeInv >> 16) & 0xFF);
            dest[6] = (byte)((nMsgSizeInv >> 8) & 0xFF);
            dest[7] = (byte)((nMsgSizeInv) & 0xFF);
        }

        /// <summary>
        /// Shifting the bytes promotes them to int, so a high byte of 0x80 or more sets the sign
        /// bit and the int value is rebuilt exactly.
        /// </summary>
        public static bool UnpackMessageSize(byte[] src, out int nMsgSize) {
            int nMsgSizeInv = 0;

            nMsgSize = 0;
            nMsgSize |= (src[0] << 24);
            nMsgSize |= (src[1] << 16);
            nMsgSize |= (src[2] << 8);
            nMsgSize |= (src[3] << 0);
            nMsgSizeInv |= (src[4] << 24);
            nMsgSizeInv |= (src[5] << 16);
            nMsgSizeInv |= (src[6] << 8);
            nMsgSizeInv |= (src[7] << 0);

            // A value XORed with its complement is all ones, which is -1. Example: 5 ^ -6 == -1.
            // Any damaged byte breaks this, and the caller separately rejects negative sizes.
            return -1 == (nMsgSizeInv ^ nMsgSize); 
        }
    }
}
