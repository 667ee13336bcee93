/*
 * Emulates an Integriti controller over a Skytunnel connection. The constructor stores the serial
 * number, writes it into the ident struct and builds the transmit and receive ciphers from serial
 * and MAC bytes. Once the base class reports the handshake complete, it sends a
 * NewConnectionRequest and then an Ethernet-interface ident packet. ReceivePacket reads one packet
 * at a time and passes it to OnSkyTunnelPacket, which turns WELLEVIO payloads into Received events
 * and acknowledges connect requests; ReceivePacket then handles change-server, heartbeat and
 * message payloads itself. Failed sends and heartbeat failures are logged and raised through
 * ErrorRaised.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WELLEVIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Skytunnel.Common;
using IXLAVO.Util;
using IntegritiControllerEmulator;

using Buffer = System.Buffer;
using Timer = System.Timers.Timer;
using Logging = IXLAVO.Logging;

using IXLAVO.Skytunnel.Common.Messages;
using SkyStruct = IXLAVO.Skytunnel.Common.SkyStruct;

namespace Emulator
{
    public sealed class EmulatedController : SkytunnelClientConnectionBase
    {
        /// <summary>
        /// Convenience overload that wraps a single host and port in a one-element endpoint array,
        /// passing null as the endpoint's third argument.
        /// </summary>
        public EmulatedController(String serialNo, String host, int port, bool sslMode)
            : this(serialNo, new[] { new SkytunnelEndpoint(host, port, null) }, sslMode)
        {

        }
        public string SerialNumber { get; private set; }

        private IPAddress _localIPAddress = new IPAddress(0);
        /// <summary>
        /// Ident template whose serial is filled in by the constructor; its zero nonces are the
        /// values CryptoStartup passes to the cipher initialisation.
        /// </summary>
        private SKY_CONTROL_IDENT_CONTROLLER_T _controllerIdent = new SKY_CONTROL_IDENT_CONTROLLER_T()
        {
            m_type = SKY_CONTROL_TYPE_T.SKY_CONTROL_IDENT_CONTROLLER,
            m_protocol_version = 0x00,
            m_info_flags = new SKY_INFO_FLAGS_T { Reporting_enabled = false },
            m_version = 0,
            m_build = 9999,
            m_local_ip = 0,
            m_nonce_rx = 0,
            m_nonce_tx = 0
        };

        public EmulatedController(String serialNumber, IEnumerable<SkytunnelEndpoint> ep, bool sslMode)
            : base(ep, sslMode)
        {
            SerialNumber = serialNumber;
            // Must run before CryptoStartup, because the key is built from the serial bytes cloned
            // out of this struct.
            _controllerIdent.Update_m_serial_no(Encoding.ASCII.GetBytes(SerialNumber));
            CryptoStartup();
        }

        /// <summary>
        /// Raised with the header and body of each WELLEVIO packet that passes the size checks in
        /// OnSkyTunnelPacket.
        /// </summary>
        internal event EventHandler<WELLEVIODataReceivedEventArgs> Received;
        internal event EventHandler<StartConnectionEventArgs> ConnectRequested;
        internal event EventHandler<MessageEventArgs> ErrorRaised;

        /// <summary>
        /// Returns the first gateway of the first interface that is up and not loopback, or null if
        /// none is found; the result may be IPv6, which SetIPInfo checks for.
        /// </summary>
        public static IPAddress GetDefaultGatewayAddress()
        {
            return System.Net.NetworkInformation.NetworkInterface
                .GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up)
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties()?.GatewayAddresses)
                .Select(g => g?.Address)
                .Where(a => a != null)
                .FirstOrDefault();
        }

        /// <summary>
        /// Needs at least one interface that is up and not loopback; otherwise FirstOrDefault
        /// yields null and the GetPhysicalAddress call throws.
        /// </summary>
        public static PhysicalAddress GetMacAddress()
        {
            return System.Net.NetworkInformation.NetworkInterface
                .GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up)
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Where(n => n != null)
                .FirstOrDefault().GetPhysicalAddress();
        }


        /// <summary>
        /// Fired only after the connect response has been sent successfully.
        /// </summary>
        private void OnConnectionRequestReceived(StartConnectionEventArgs e)
        {
            Logging.Log.Write(Logging.LogLevel.Debug, "Start request for {0}", SerialNumber);
            ConnectRequested?.Invoke(this, e);


        }
        private void OnDataReceived(WELLEVIODataReceivedEventArgs e)
        {
            Received?.Invoke(this, e);
        }
        /// <summary>
        /// Logs the message at Error level before raising ErrorRaised, so a failure is logged even
        /// when no handler is attached.
        /// </summary>
        private void OnErrorReceived(String errorMessage)
        {
            Logging.Log.Write(Logging.LogLevel.Error, "Error Received {0}", errorMessage);
            ErrorRaised?.Invoke(this, new MessageEventArgs(errorMessage));
        }

        #region Crypto
        /// <summary>
        /// Builds a 16-byte key: serial bytes fill offsets 0 to 7, MAC bytes fill 8 to 13, and
        /// bytes 14 and 15 keep their default value. Both ciphers share this key and differ only by
        /// the nonce they are given.
        /// </summary>
        private void CryptoStartup()
        {
            var serial = _controllerIdent.Clone_m_serial_no(0, 8);
            var mac_addr = _controllerIdent.Clone_m_mac_addr(0, 6);

            var key = new byte[16];
            Buffer.BlockCopy(serial, 0, key, 0, serial.Length);
            Buffer.BlockCopy(mac_addr, 0, key, serial.Length, mac_addr.Length);
            m_txCrypto.Initialize(key, _controllerIdent.m_nonce_tx);
            m_rxCrypto.Initialize(key, _controllerIdent.m_nonce_rx);
        }
        #endregion


        public void StartConnection()
        {
            // The base class drives the connection; its handshake completion and packet reads come
            // back through the overrides below.
            base.Start();
        }
        /// <summary>
        /// Allocates a fresh buffer sized to the packet and encrypts with the shared transmit
        /// cipher. The returned count is treated by every caller here as failure when it is 0.
        /// </summary>
        public async Task<Int32> SendPacketAsync(SkytunnelPacket p)
        {
            using (var sendEventArg = new SocketAsyncEventArgs())
            {
                var buffer = new Byte[p.PacketBufferSize];
                sendEventArg.SetBuffer(buffer, 0, buffer.Length);
                return await p.SendToSocketAsync(m_socket, sendEventArg, m_txCrypto, 0);

            }
        }
        /// <summary>
        /// Uses a fixed 12000-byte receive buffer and the receive cipher; a null result is
        /// tolerated by ReceivePacket.
        /// </summary>
        public async Task<SkytunnelPacket> ReceivePacketAsync()
        {
            using (var receiveEventArg = new SocketAsyncEventArgs())
            {
                var buffer = new Byte[12000];
                receiveEventArg.SetBuffer(buffer, 0, buffer.Length);
                return await SkytunnelPacket.ReceiveFromSocketAsync(m_socket, receiveEventArg, m_rxCrypto, false);
            }
        }
        /// <summary>
        /// Runs for every packet read by ReceivePacket, before that method's own switch, so a
        /// control packet can be handled in both places.
        /// </summary>
        protected override void OnSkyTunnelPacket(SkytunnelPacket skyPacket)
        {
            switch (skyPacket.Header.m_type)
            {
                case SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_WELLEVIO:
                    Logging.Log.Write(Logging.LogLevel.Debug, "received SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_WELLEVIO: {0}", SerialNumber);
                    var packetBytes = new Byte[8];
                    var byteIndex = 0;
                    // The WELLEVIO header takes the first 8 payload bytes; a null or shorter payload
                    // is logged and dropped rather than parsed.
                    if (skyPacket.PayloadData == null || skyPacket.PayloadData.Length < byteIndex + packetBytes.Length)
                    {
                        Logging.Log.Write(Logging.LogLevel.Warning, "received WELLEVIO payload too short for header: {0}", SerialNumber);
                        break;
                    }
                    Buffer.BlockCopy(skyPacket.PayloadData, byteIndex, packetBytes, 0, packetBytes.Length);
                    byteIndex += packetBytes.Length;
                    // The 8 bytes already checked above are parsed into the header whose
                    // PacketSize covers header plus body.
                    var wellevio = PacketDecoder.Parse(packetBytes, 0);
                    // PacketSize includes the header, so the body length is PacketSize minus
                    // HeaderSize and must fit after the 8 copied bytes. For example, a 30-byte
                    // payload leaves 22 bytes, so any body longer than 22 bytes is rejected.
                    if (wellevio.PacketSize < PacketHeader.HeaderSize
                        || wellevio.PacketSize - PacketHeader.HeaderSize > skyPacket.PayloadData.Length - byteIndex)
                    {
                        Logging.Log.Write(Logging.LogLevel.Warning, "received WELLEVIO packet with invalid size: {0}", SerialNumber);
                        break;
                    }
                    // The body is copied from offset 8 onward; any payload bytes beyond the
                    // declared size are ignored.
                    var wellevio_data = new Byte[wellevio.PacketSize - PacketHeader.HeaderSize];
                    Buffer.BlockCopy(skyPacket.PayloadData, byteIndex, wellevio_data, 0, wellevio_data.Length);

                    OnDataReceived(new WELLEVIODataReceivedEventArgs(new SkytunnelEnvelope(wellevio, wellevio_data)
                    {
                        TimeReceived = DateTimeOffset.Now
                    }));

                    break;

                case SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_CONTROL:

                    // A connect request is answered with a response code of 0. ConnectRequested is
                    // raised only if that response was actually sent.
                    if(skyPacket.Payload.m_control.m_generic.m_type==SKY_CONTROL_TYPE_T.SKY_CONTROL_CONNECT_CONTROLLER)
                    {
                        Logging.Log.Write(Logging.LogLevel.Debug, "received SKY_PACKET_PAYLOAD_T.SKY_CONTROL_CONNECT_CONTROLLER: {0}", SerialNumber);
                        var ack = new SKY_CONTROL_CONNECT_RESPONSE_T() { m_response_code = 0x00, m_type = SKY_CONTROL_TYPE_T.SKY_CONTROL_CONNECT_RESPONSE };
                        var packet = new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_CONTROL, StructConverter.ToBytes(ack), true);
                        // Blocking on Result in the check below holds this receive path until the
                        // send completes.
                        var r = SendPacketAsync(packet);


                        if (r == null || r.Result == 0)
                        {
                            OnErrorReceived("Failed to send Connect response packet");
                            // Returns rather than breaks, so ConnectRequested is not raised for a
                            // connect that was never acknowledged.
                            return;
                        }

                        OnConnectionRequestReceived(new StartConnectionEventArgs(skyPacket));

                        break;
                    }
                    else if (skyPacket.Payload.m_control.m_generic.m_type == SKY_CONTROL_TYPE_T.SKY_CONTROL_RESPONSE_OK
                               && skyPacket.Payload.m_control.m_status_response.m_response_type == SKY_CONTROL_RESPONSE_CODE_TYPE_T.SKY_CONTROL_RESPONSE_CODE_RESPONSE_OK)
                    {
                        // Only logged here; ReceivePacket also inspects RESPONSE_OK packets for
                        // the change-server code.
                        Logging.Log.Write(Logging.LogLevel.Debug, "received SKY_PACKET_PAYLOAD_T.SKY_CONTROL_RESPONSE_OK: {0}", SerialNumber);
                        break;
                    }
                    break;
            }
        }
        protected override void OnSkyMessage(BaseMessage message)
        {
            // Messages are only logged; nothing is replied or raised.
            Logging.Log.Write(Logging.LogLevel.Debug, "received SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_MESSAGE: {0}:  {1}", SerialNumber, message.PacketType());
        }
        protected override void OnConnected()
        {

        }

        protected override void HeartBeatSendFailure()
        {
            // Distinguishes a dropped socket from a send that failed on a live connection, so
            // handlers get a different message for each.
            if (!m_socket.Connected)
            {
                OnErrorReceived("Socket disconnected");
                return;
            }

            OnErrorReceived("Heartbeat failed to send");
        }
        protected override void OnHandshakeComplete()
        {
            
            // The serial number is used as both the identifying serial and the display name of
            // this emulated controller.
            var connectionRequestPacket = new NewConnectionRequest
            {
                ConnectionType = NewConnectionRequest.ConnectionTypes.IntegritiController,
                Version = ProtocolVersion.ToString("D"),
                SerialNumber = SerialNumber,
                Name = SerialNumber
                    
            };
            // If the request cannot be sent, the local address is not recorded and no IP info is
            // sent.
            var r = SendPacketAsync(connectionRequestPacket.ToPacket());
            if (r == null || r.Result == 0)
            {
                OnErrorReceived("Failed to send NewConnectionRequest packet");
                return;
            }

            // Records the address the socket actually bound to, so the reported IP matches the
            // interface in use.
            var ep = m_socket.LocalEndPoint as IPEndPoint;
            _localIPAddress = ep.Address;

          SetIPInfo();
         

          
        }
        /// <summary>
        /// Sends an Ethernet ident control packet built from the recorded local address, the
        /// default gateway, a fixed /24 mask and the MAC of the first active interface.
        /// </summary>
        private void SetIPInfo()
        {
            var gateway = GetDefaultGatewayAddress();
            var tmp = new SKY_CONTROL_IDENT_ETHERNET_INTERFACE_T()
            {
                m_type = SKY_CONTROL_TYPE_T.SKY_CONTROL_IDENT_ETHERNET_INTERFACE,
                m_local_ip =(uint) _localIPAddress.Address,
                m_local_gateway_ip = gateway != null && gateway.AddressFamily == AddressFamily.InterNetwork ? (uint)gateway.Address : 0u,
                m_local_subnet = UInt32.MaxValue - 255 // 255.255.255.0
            };

            // Uses GetMacAddress, so it shares that method's need for an interface that is up and
            // not loopback.
            tmp.Update_m_local_mac_addr(GetMacAddress().GetAddressBytes());
           tmp.Update_m_serial_num(System.Text.Encoding.ASCII.GetBytes(SerialNumber));

            var p = new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_CONTROL, StructConverter.ToBytes(tmp), true);
            var r = SendPacketAsync(p);

            if (r == null || r.Result == 0)
            {
                // A failed IP info send is reported but does not close the connection.
                OnErrorReceived("Failed to send IP info packet");
            }
        }
        protected override void OnDisconnected()
        {
            Logging.Log.Write(Logging.LogLevel.Warning, "{0} Disonnected from server", SerialNumber);
        }
        /// <summary>
        /// Blocks on one read. Every non-null packet goes through OnSkyTunnelPacket first, then
        /// this switch adds change-server, heartbeat and message handling.
        /// </summary>
        protected override void ReceivePacket()
        {
            var packet = ReceivePacketAsync().Result;
            if (packet != null)
            {
                OnSkyTunnelPacket(packet);
                switch (packet.Header.m_type)
                {
                    case SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_CONTROL:

                        if(packet.Payload.m_control.m_generic.m_type == SKY_CONTROL_TYPE_T.SKY_CONTROL_RESPONSE_OK)
                        {
                            if(packet.Payload.m_control.m_status_response.m_response_type == SKY_CONTROL_RESPONSE_CODE_TYPE_T.SKY_CONTROL_RESPONSE_CODE_CHANGE_SERVER)
                            {
                                try
                                {
                                    // Parsing is wrapped so that a malformed change-server text is
                                    // logged instead of escaping from the receive path.
                                    var cmd = new SkyStruct.ChangeServerCmd(packet.Payload.m_control.m_status_response.response_text);
                                    OnChangeServerCommandRecieved(cmd);
                                }
                                catch(Exception ex)
                                {
                                    Logging.Log.WriteException(Logging.LogLevel.Error, ex, "received malformed changeservercommand: ", this.ToString());
                                }
                            }
                            break;
                        }
                        else if (packet.Payload.m_control.m_generic.m_type == SKY_CONTROL_TYPE_T.SKY_CONTROL_HEARTBEAT)
                        {
                            // The server's heartbeat time is in milliseconds, and TimeSpan ticks
                            // are 100 ns, hence the factor of 10000: 30000 ms becomes 300,000,000
                            // ticks, which is 30 s. The TimeSpan is replaced only when the value
                            // changes.
                            if (HeartBeatTime.TotalMilliseconds != packet.Payload.m_control.m_heartbeat.m_time)
                            {
                                HeartBeatTime = new TimeSpan(packet.Payload.m_control.m_heartbeat.m_time * 10000u);
                            }

                            Logging.Log.Write(Logging.LogLevel.Debug, "received SKY_PACKET_PAYLOAD_T.SKY_CONTROL_HEARTBEAT: {0}, Time = {1}", SerialNumber, HeartBeatTime.TotalSeconds);

                            break;
                        }
                        break;
                    case SKY_PACKET_PAYLOAD_T.SKY_PAYLOAD_MESSAGE:

                        // Message payloads are decoded into a BaseMessage and passed to
                        // OnSkyMessage, which only logs them.
                        var message = SkyUtil.MessageFromPacket<BaseMessage>(packet);

                        OnSkyMessage(message);

                        break;
                }
            }
        }
    }
}
