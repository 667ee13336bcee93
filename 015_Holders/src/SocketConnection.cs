using IXLAVO.Integriti.WELLEVIO;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;

namespace Holders
{
    /// <summary>
    /// Each instance wraps one connected TCP socket. It reads the stream in place in one reusable
    /// buffer and raises one DataReceived event per complete packet, in arrival order.
    /// </summary>
    public sealed class SocketConnection
    {
        private int bytes_received;
        private Socket sock_tcp;
        private IPanelCrypto _crypt;
        private int recv_buff_size;
        private EndPoint ep_remote;
        private EndPoint ep_local;
        private SocketAsyncEventArgs e_tcpRecv;

        public SocketConnection()
        {
            bytes_received = 0;

            // A new connection starts with the no-encryption setting.
            _crypt = new ControllerSettings(WELLEVIO_CRYPT_TYPES_T.WELLEVIO_CRYPT_TYPES_NONE);
        }

        public event EventHandler<PacketReceivedEventArgs> DataReceived;
        public event EventHandler<ConnectionLostEventArgs> ErrorOccurred;


        /// <summary>
        /// Formatted local endpoint, or "(N/A)" when no socket is attached.
        /// </summary>
        public string LocalAddress
        {
            get
            {
                if (ep_local == null)
                    return "(N/A)";
                else
                    return LogFormatting.IP_Formatting(ep_local);
            }
        }

        /// <summary>
        /// Formatted remote endpoint, or "(N/A)" when no socket is attached.
        /// </summary>
        public string RemoteAddress
        {
            get
            {
                if (ep_remote == null)
                    return "(N/A)";
                else
                    return LogFormatting.IP_Formatting( ep_remote);
            }
        }



        private void TriggerPacketReceivedEvent(SkytunnelEnvelope pkt)
        {
            // Copy the delegate first so a listener unsubscribing on another thread cannot make it
            // null between the check and the call.
            EventHandler<PacketReceivedEventArgs> handler = DataReceived;
            handler?.Invoke(this, new PacketReceivedEventArgs(pkt, null));
        }

        /// <summary>
        /// The reason is not passed on. Listeners get only the description.
        /// </summary>
        private void TriggerCommunicationError(ConnectionCloseReason reason, string CommunicationDescription)
        {
            // Send event:
            EventHandler<ConnectionLostEventArgs> handler = ErrorOccurred;
            handler?.Invoke(this, new ConnectionLostEventArgs(CommunicationDescription));
        }

        /// <summary>
        /// Pass in a TCP socket that has already been connected in .net.
        /// </summary>
        /// <param name="sock"></param>
        public void Attach(Socket sock)
        {
            sock_tcp = sock;
            ep_remote = sock.RemoteEndPoint;
            ep_local = sock.LocalEndPoint;
            // Done;
            e_tcpRecv = new SocketAsyncEventArgs();
            // The buffer length sets the most data one receive can hold. Leftover bytes plus new
            // data share this same array.
            e_tcpRecv.SetBuffer(new byte[1048], 0, 1048);
            recv_buff_size = e_tcpRecv.Buffer.Length;
            e_tcpRecv.Completed += new EventHandler<SocketAsyncEventArgs>(IO_Completed);
            // We have modified this code so it notifys us when it has finished the task, rather then the code blocking.
            TriggerSocketReceive(e_tcpRecv);

        }

        /// <summary>
        /// Closing also disposes the receive args. The state argument is not used here.
        /// </summary>
        public void Close(ConnectionCloseReason state)
        {
            sock_tcp.Close();
            // And cleanup the async event args.
            e_tcpRecv.Dispose();
        }
        private void TriggerSocketReceive(SocketAsyncEventArgs arg)
        {
            // Exceptions here are logged and swallowed so a failed receive start does not reach
            // the caller of Attach. Thread interrupts are rethrown.
            try
            {
                // Wait for data - async.
                if (!sock_tcp.ReceiveAsync(arg)) // returns false if io completed synchronously.
                {
                    // The operation completed synchronously. 
                    // The completion callback will NOT be called to complete things, 
                    // so do it inline.
                    IO_Completed(this, arg);
                }
            }
            catch (ThreadInterruptedException)
            {
                // Its expected that it might happen during a server shutdown
                throw;
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.LEVEL_DEBUG, e, Resources.THROW_EXCEPTION_MSG_30405);
            }
        }

        // This method is called whenever a receive operation is completed on a socket 
        private void IO_Completed(object sender, EventArgs e)
        {
            try
            {
                SocketAsyncEventArgs arg = e as SocketAsyncEventArgs;
                if (arg == null)
                {
                    return; // Not much else we can do here.
                }

                // Only receive completions are handled. This args object is used just for
                // ReceiveAsync.
                if (arg.LastOperation == SocketAsyncOperation.Receive)
                {
                    // read the data sent by the client
                    bool done = true;  // Stays true while reads keep completing synchronously.

                    // We cant process two block simultaniously; so there is no need for locking here..
                    while (done && (arg.BytesTransferred > 0) && (arg.SocketError == SocketError.Success))
                    {
                        ProcessingTcpBlock(arg);
                        // ReceiveAsync returns true when it will finish later. The loop then
                        // exits, and the Completed event calls IO_Completed again with the same
                        // args. When it returns false the result is already here, so it is handled
                        // in this loop.
                        done = !sock_tcp.ReceiveAsync(arg); // Return value is false if the read completed synchronously.
                    }

                    // A receive of zero bytes means the remote side closed the connection. Either
                    // that or a socket error ends the link.
                    if (done && ((arg.BytesTransferred <= 0) || (arg.SocketError != SocketError.Success)))
                    {
                        // The remote side disconnected or the read failed.
                        Complete_IODisconnect(arg);
                    }
                }

                
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.LEVEL_DEBUG, "ERROR: (IO_Completed) {0}", ex.ToString());
            }
        }

        // This method is invoked when an asynchronous receive operation ends the connection.  
        private void Complete_IODisconnect(SocketAsyncEventArgs e)
        {
            string errMessage;
            LogLevel LogType;
            ConnectionCloseReason ReportAs;
            // Aborted sockets are logged as a normal Closed, and resets as Reset, both at info
            // level. Any other error counts as Faulted, is logged as an error and is reported to
            // health monitoring.
            switch (e.SocketError)
            {
                case SocketError.Success:
                    // Remote side closed the connection normally.
                    {
                        LogType = LogLevel.LEVEL_INFO;
                        ReportAs = ConnectionCloseReason.Closed;
                        errMessage = string.Format(Resources.THROW_EXCEPTION_MSG_O30025, ep_remote, ep_local);
                        try
                        {
                            sock_tcp.Close();
                        }
                        catch
                        {
                        }
                        break;
                    }

                case SocketError.OperationAborted:
                case SocketError.ConnectionAborted:
                    // Client is gone. Normal shutdown.
                    {
                        LogType = LogLevel.LEVEL_INFO;
                        ReportAs = ConnectionCloseReason.Closed;
                        errMessage = string.Format(Resources.THROW_EXCEPTION_MSG_O30025, ep_remote, ep_local);
                        break;
                    }

                case SocketError.ConnectionReset:
                    // Client is gone and may have dircted a reconnect attempt back at us.
                    {
                        LogType = LogLevel.LEVEL_INFO;
                        ReportAs = ConnectionCloseReason.Reset;
                        errMessage = string.Format(Resources.THROW_EXCEPTION_MSG_O30026, ep_remote, ep_local);
                        break;
                    }

                default:
                    // No Known issue; but the connection is marked as failed.
                    {
                        ReportAs = ConnectionCloseReason.Faulted;
                        LogType = LogLevel.LEVEL_ERROR;
                        errMessage = string.Format(Resources.THROW_EXCEPTION_MSG_O30027, ep_remote, ep_local, e.BytesTransferred, e.SocketError);

                        Singletons.HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.LE_ERROR_RUNTIME_OTHER01);

                        // The socket may already be closed. Any error while closing it is ignored
                        // so the report below still happens.
                        try
                        {
                            sock_tcp.Close();
                        }
                        catch
                        {
                        }

                        break;
                    }
            }

            // Logging, disposal and the listener event happen for every disconnect reason.
            Log.Write(LogType, errMessage);

            // Cleanup the socket-async-event-args object
            e_tcpRecv.Dispose();

            // Report this issue to anyone / anything that has subscribed;
            TriggerCommunicationError(ReportAs, errMessage);
        }

        // If we get bytes but no complete packet is formed; we wait for the next block before doing
        // anything.

        private void ProcessingTcpBlock(SocketAsyncEventArgs e)
        {
            try
            {

                if (e == null)
                {
                    return; // Nothing we can really do here.
                }
                // If we are sending back-to-back packets that are very small, it is likely
                // that the O/S will assume multiple write operations have occored; and bunch them together.
                // Here; we compute if the buffer contains 1+ Packets, an we handle each in kind.

                Interlocked.Add(ref bytes_received, e.BytesTransferred);

                int parseRef;
                int recvedByteCount;
                PacketHeader pkt_raw;

                // The offset must lie inside the receive buffer before it is used as the end of
                // the retained data. Otherwise the link is closed and reported as Faulted.
                if ((e.Offset < 0) || (e.Offset >= recv_buff_size))
                {
                    string desc = string.Format("Invalid pkt offset of {0} which falls outside the internal buffer cache from {1}", e.Offset, ep_local);
                    
                    Log.Write(LogLevel.LEVEL_WARN, desc);
                    
                    Close(ConnectionCloseReason.Faulted);

                    TriggerCommunicationError(ConnectionCloseReason.Faulted, desc);

                    return;
                }

                parseRef = 0;
                // Unparsed bytes from the last block were moved to the start of the buffer, and
                // this receive was placed right after them. So the whole unread stretch runs from
                // index 0 to Offset + BytesTransferred. For example, 10 leftover bytes plus 30 new
                // ones gives 40 bytes to parse from index 0.
                recvedByteCount = e.Offset + e.BytesTransferred;
                pkt_raw = null;

                // Parsing needs at least 24 bytes in hand. Any shorter tail is kept in the buffer
                // and finished by a later receive.
                while (recvedByteCount >= 24)
                {
                    // We probably are holding a complete WELLEVIO pkt in here.
                    
                    pkt_raw = PacketDecoder.Parse(e.Buffer, parseRef);

                    string tmp_err = "";
                    // A bad header ends parsing for the whole block. ReportInvalidPacket closes
                    // the socket and tells listeners, so nothing after this point is read.
                    if (!pkt_raw.Validate(ref tmp_err))
                    {
                        ReportInvalidPacket(tmp_err);
                        
                        return; // End of the line
                    }

                    // The header is readable, but the full packet is not here yet. Stop and keep
                    // the bytes for the next receive.
                    if (recvedByteCount < pkt_raw.PacketSize)
                    {
                        // Not enough data to make a complete packet; wait for more.
                        break;
                    }

                    // The message body leaves out the first RAW_PKT_OFFSET bytes of the raw
                    // packet. For example, with RawPacketSize 100 the copy is 100 - RAW_PKT_OFFSET
                    // bytes starting at parseRef + RAW_PKT_OFFSET.
                    byte[] xfer = new byte[pkt_raw.PacketSize - PacketHeader.HeaderSize];

                    Buffer.BlockCopy(e.Buffer, parseRef + PacketHeader.HeaderSize, xfer, 0, pkt_raw.PacketSize - PacketHeader.HeaderSize);

                    SkytunnelEnvelope pkt = new SkytunnelEnvelope(pkt_raw, xfer); // Load new Packet with this packet's information
                    pkt.TimeReceived = DateTime.Now;

                    TriggerPacketReceivedEvent(pkt);

                    // Now do the next packet

                    parseRef = parseRef + pkt_raw.PacketSize;
                    // Several small packets can arrive in one block. Move parseRef to the next
                    // packet and count down the bytes left.
                    recvedByteCount = recvedByteCount - pkt_raw.PacketSize;
                }

                // Only shift the remainder when at least one packet was used. When parseRef is 0
                // the unread bytes already start at index 0. The next receive is then asked to
                // write just after the kept bytes, into the space left in the buffer.
                if ((recvedByteCount > 0) && (parseRef > 0))
                {
                    // More to process, but we have to move the incomplete buffer up to the start;
                    Buffer.BlockCopy(e.Buffer, parseRef, e.Buffer, 0, recvedByteCount);
                }

                // We have a yet-to-be-read buffer with at least the header of a packet string;
                // request the remaining space for the next receive.
                e.SetBuffer(recvedByteCount, recv_buff_size - recvedByteCount);


            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.LEVEL_DEBUG, "ERROR: process_recv {0}", ex.ToString());
            }
        }

        private void ReportInvalidPacket(string reason)
        {
            string desc = string.Format(StringResources.GetString(22178), ep_local);

            Log.Write(LogLevel.LEVEL_ERROR, desc);

            Singletons.HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.LE_ERROR_INVALID_PACKET);

            Log.Write(LogLevel.LEVEL_DEBUG, "Invalid IR Integriti packet received from '{0}'. Reason: {1}", ep_local, reason);

            Close(ConnectionCloseReason.InvalidPacket);

            TriggerCommunicationError(ConnectionCloseReason.InvalidPacket, desc);
        }

        /// <summary>
        /// The setter lets callers reset the byte count. The receive path adds to it with
        /// Interlocked.
        /// </summary>
        public int TotalBytesReceived { get { return bytes_received; } set { bytes_received = value; } }
    }

}
