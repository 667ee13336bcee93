/*
 * Connects the emulator to the controller over TCP using the socket Begin/End callback pattern.
 * Connect opens a non-blocking socket and starts an async connect whose callback raises the
 * connected change. Send serializes an envelope and begins an async send whose completion reports
 * the bytes sent only when notification was requested. ReceivePacket starts a header-sized read,
 * and ReceiveCallback keeps reissuing reads into one StateObject until the header is complete and
 * valid and the declared packet size has arrived, then raises the payload as an envelope. The
 * ConnectionSocket property is the state shared with callbacks: clearing it makes them stop. Each
 * ReceivePacket call yields at most one packet.
 */
using Emulator;
using IXLAVO.Integriti.WELLEVIO;
using System;
using System.Net;
using System.Net.Sockets;

namespace IntegritiControllerEmulator
{
    public class PacketSendReceiveSocket : ControllerConnectionBase
    {
        /// <summary>
        /// Per-receive state: each chunk lands at the start of buffer and is appended to bufferAll
        /// at nOffset, which counts the bytes gathered so far.
        /// </summary>
        public class StateObject
        {
            public PacketSendReceiveSocket parent;
            public const int BufferSize = 256;
            public int nOffset;
            public byte[] buffer = new byte[1048];
            public byte[] bufferAll = new byte[1050];
        }

        private EndPoint m_remoteEP;

        public PacketSendReceiveSocket(IPAddress serverAddress, int nPort)
        {
            m_remoteEP = new IPEndPoint(serverAddress, nPort);
        }

        public Socket ConnectionSocket { get; set; }
        public override void Disconnect()
        {
            if (ConnectionSocket != null)
            {
                // The property is cleared before teardown so callbacks still in flight see null
                // and stop.
                Socket socket = ConnectionSocket;
                ConnectionSocket = null;
                try
                {
                    socket.Disconnect(false);
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
                catch (Exception ex)
                {
                    // Teardown errors are only logged, because the socket is already detached from
                    // the property.
                    IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, ex, "Disconnect emulator");
                }
            }
        }

        public override void Connect()
        {
            if (ConnectionSocket != null)
            {
                // Reconnecting tears down any existing socket before creating a new one.
                Disconnect();
            }

            ConnectionSocket = new Socket(m_remoteEP.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            ConnectionSocket.Blocking = false;
            ConnectionSocket.SendTimeout = 0;
            ConnectionSocket.ReceiveTimeout = 0;
            // On close, the socket lingers up to 2 seconds to send pending data.
            ConnectionSocket.LingerState = new LingerOption(true, 2);
            ConnectionSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            // The instance is passed as the async state, because the static ConnectCallback has no
            // other way to reach it.
            ConnectionSocket.BeginConnect(m_remoteEP, new AsyncCallback(ConnectCallback), this);
        }

        private static void ConnectCallback(IAsyncResult ar)
        {
            var parent = (PacketSendReceiveSocket)ar.AsyncState;
            parent.SocketConnectionDone(ar);
        }

        public void SocketConnectionDone(IAsyncResult ar)
        {
            try
            {
                // A failed connect throws from EndConnect, so the error becomes a message and no
                // connected change is raised.
                ConnectionSocket?.EndConnect(ar);
                OnConnectionChanged(true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                RaiseMessage(ex.Message);
            }
        }

        public void SendComplete(IAsyncResult ar)
        {
            try
            {
                if (IsConnected())
                {
                    // The byte count is reported as is, even if it is below the buffer length.
                    int n = ConnectionSocket.EndSend(ar);
                    //notify the sent even if the number of bytes sent was unexpected
                    OnAmountChanged(n, ar);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                RaiseMessage(ex.Message);
            }
        }

        public override void Send(SkytunnelEnvelope packet, bool notifySent)
        {
            // Without a socket, the packet is dropped silently.
            if (!IsConnected())
                return;

            // Socket carries this connection and IsConnected carries the notifySent flag;
            // SendCallback reads both back.
            var asyncData = new ConnectionState()
            {Socket = this, IsConnected = notifySent
            };

            byte[] buffer = new byte[packet.Length];
            int offset = 0;
            packet.TryWriteTo(buffer, ref offset);
            Send(ConnectionSocket, buffer, asyncData);
        }

        private static void Send(Socket client, byte[] byteData, ConnectionState info)
        {
            try
            {
                client.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendCallback), info);
            }
            catch (Exception ex)
            {
                // Only errors thrown synchronously by BeginSend are caught here; later ones
                // surface in SendComplete.
                info.Socket.RaiseMessage(ex.Message);
            }
        }

        private static void SendCallback(IAsyncResult ar)
        {
            if (ar.IsCompleted)
            {
                var info = (ConnectionState)ar.AsyncState;
                // With notifySent false, SendComplete is skipped, so no amount is reported.
                if (info.IsConnected)
                    info.Socket.SendComplete(ar);
            }
        }

        public override void ReceivePacket()
        {
            Receive(ConnectionSocket, this);
        }

        private static void Receive(Socket client, PacketSendReceiveSocket parent)
        {
            try
            {
                var state = new StateObject();
                state.parent = parent;

                // The first read asks for exactly HeaderSize bytes, because the packet size is
                // unknown until the header is parsed.
                client?.BeginReceive(state.buffer, 0, PacketHeader.HeaderSize, 0, new AsyncCallback(ReceiveCallback), state);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                parent.RaiseMessage(ex.Message);
            }
        }

        private static void ReceiveCallback(IAsyncResult ar)
        {
            var state = (StateObject)ar.AsyncState;
            try
            {
                Socket connectionSocket = state.parent.ConnectionSocket;
                if (connectionSocket == null)
                    return;

                int bytesRead = connectionSocket.EndReceive(ar);
                if (bytesRead > 0)
                {
                    // This caps a packet at 1047 bytes in total, which keeps bufferAll from
                    // overrunning. For example, with nOffset 1000 and 60 new bytes, 1060 is not
                    // below 1048, so the data is rejected and reading stops.
                    if (bytesRead + state.nOffset < 1048)
                    {
                        Array.Copy(state.buffer, 0, state.bufferAll, state.nOffset, bytesRead);
                        state.nOffset += bytesRead;
                    }
                    else
                    {
                        state.parent.RaiseMessage("Received data to big");
                        return;
                    }

                    // Example: if HeaderSize is 12 and only 5 bytes have arrived, this asks for 7
                    // more, which are appended at offset 5.
                    if (state.nOffset < PacketHeader.HeaderSize)
                    {
                        //continue reading the header
                        connectionSocket.BeginReceive(state.buffer, 0, PacketHeader.HeaderSize - state.nOffset, 0,
                            new AsyncCallback(ReceiveCallback), state);
                        return;
                    }

                    PacketHeader security = null;
                    // The header is parsed from the start of bufferAll once at least HeaderSize
                    // bytes are present.
                    security = PacketDecoder.Parse(state.bufferAll, 0);
                    string cXII = "";
                    // Validate fills cXII with the reason; an invalid header is reported and ends
                    // this receive.
                    if (!security.Validate(ref cXII))
                    {
                        state.parent.RaiseMessage(cXII);
                        return;
                    }

                    // If the header declares more bytes than have arrived, only the remainder is
                    // requested, and the header is parsed again when the next chunk comes in.
                    if (security.PacketSize > state.nOffset)
                    {
                        //continue reading
                        connectionSocket.BeginReceive(state.buffer, 0, security.PacketSize - state.nOffset, 0, 
                            new AsyncCallback(ReceiveCallback), state);
                        return;
                    }

                    //whole packet
                    byte[] data = new byte[security.PacketSize - PacketHeader.HeaderSize];
                    // The header is stripped: with PacketSize 100 and HeaderSize 12, bytes 12 to
                    // 99 become the 88-byte payload.
                    Array.Copy(state.bufferAll, PacketHeader.HeaderSize, data, 0, security.PacketSize - PacketHeader.HeaderSize);
                    
                    //gamble every thing worked
                    var packet = new SkytunnelEnvelope(security, data) {TimeReceived = DateTimeOffset.Now};
                    // No further read is started here, so ReceivePacket must be called again for
                    // the next packet.
                    state.parent.OnPacketReceived(packet);
                }
                else
                {
                    // A zero-byte read means the peer closed the stream; this is reported, and no
                    // further read is issued.
                    state.parent.RaiseMessage("No data read");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                state.parent.RaiseMessage(ex.Message);
            }
        }

        public override bool IsConnected()
        {
            // This only checks that a socket object exists; it becomes true in Connect before the
            // async connect has finished.
            return ConnectionSocket != null;
        }
    }
}
