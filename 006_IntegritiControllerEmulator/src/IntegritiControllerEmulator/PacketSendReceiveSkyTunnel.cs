/*
 * Links the emulator to the controller side through a relay endpoint instead of a socket. Connect
 * builds an EmulatedController for the serial number and endpoint, routes its receive,
 * connect-request and error events into the base class notifications, and starts it. Send
 * serializes a WELLEVIO envelope and pushes it through the relay, waiting synchronously on the
 * returned task. IsConnected and Send depend on Connect having run. After Disconnect, the
 * connection field is null, so later sends only report "Not Connected".
 */
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Skytunnel.Common;
using System.Threading;
using System.Threading.Tasks;

namespace IntegritiControllerEmulator
{
    /// <summary>
    /// Relay-based connection: packets go through the relay as WELLEVIO payloads instead of a direct
    /// TCP socket.
    /// </summary>
    sealed class PacketSendReceiveSkyTunnel : ControllerConnectionBase
    {
        /// <summary>
        /// Null until Connect runs and again after Disconnect; IsConnected treats null as
        /// disconnected.
        /// </summary>
        EmulatedController m_connection;
        SkytunnelEndpoint m_endPoint;

        public PacketSendReceiveSkyTunnel(string sSerialNumber)
        {
            // Without an explicit endpoint, a fixed host name with port 0 and a null third
            // argument is used.
            m_endPoint = new SkytunnelEndpoint("www.skytunnel.com", 0, null);
            SerialNumber = sSerialNumber;
        }

        public PacketSendReceiveSkyTunnel(string sSerialNumber, SkytunnelEndpoint endPoint)
        {
            m_endPoint = endPoint;
            SerialNumber = sSerialNumber;
        }

        public PacketSendReceiveSkyTunnel(string sSerialNumber, string ip, int nPort = 0)
        {
            m_endPoint = new SkytunnelEndpoint(ip, nPort, null);
            SerialNumber = sSerialNumber;
        }

        public string SerialNumber { get; }
        public override void Connect()
        {
            // The endpoint array holds only the single endpoint chosen in the constructor.
            m_connection = new EmulatedController(SerialNumber, new[] { m_endPoint }, false);
            m_connection.Received += WELLEVIOPacketReceived;
            m_connection.ConnectRequested += StartConnectionReceived;
            m_connection.ErrorRaised += ErrorEventSent;
            m_connection.StartConnection();
        }

        private void ErrorEventSent(object sender, MessageEventArgs e)
        {
            RaiseMessage(e.Message);
        }

        private void StartConnectionReceived(object sender, StartConnectionEventArgs e)
        {
            // Only a request carrying a non-null connection raises a connected change; nothing
            // here ever reports a disconnect.
            if (e.Connection != null)
                OnConnectionChanged(true);
        }

        private void WELLEVIOPacketReceived(object sender, WELLEVIODataReceivedEventArgs e)
        {
            OnPacketReceived(e.Packet);
        }
     
        public override void Disconnect()
        {
            // The field is nulled after disconnecting, so a second Disconnect call does nothing.
            if (m_connection != null)
            {
                m_connection.Disconnect();
                m_connection.Received -= WELLEVIOPacketReceived;
                m_connection = null;
            }
        }

        public override bool IsConnected()
        {
            if (m_connection == null)
                return false;

            return m_connection.IsConnected;
        }

        public override void Send(SkytunnelEnvelope packet, bool notifySent)
        {
            if(IsConnected())
            {
                //Serialize
                byte[] buffer = new byte[packet.Length];
                // The buffer is exactly packet.Length bytes, and TryWriteTo writes from offset 0,
                // advancing offset past what it writes.
                int offset = 0;
                packet.TryWriteTo(buffer, ref offset);
                // The whole serialized WELLEVIO packet, header included, is wrapped as the relay
                // payload.
                var task = m_connection.SendPacketAsync(new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_WELLEVIO, buffer, false));
                // Polls every 10 ms, blocking the caller until the send finishes, faults or is canceled.
                while (task.Status != TaskStatus.RanToCompletion)
                {
                    // Sleeping first means even an instantly finished send costs at least one 10
                    // ms wait.
                    Thread.Sleep(10);
                    if (task.Status == TaskStatus.Faulted || task.Status == TaskStatus.Canceled)
                        break;
                }

                // A send that ran to completion but returned 0 counts as a failure, just like a
                // faulted or canceled task, and nothing is reported as sent.
                if (task.Status != TaskStatus.RanToCompletion || task.Result == 0)
                {
                    RaiseMessage("Failed to send packet");
                    return;
                }

                // The reported amount is the count returned by the relay send, not the WELLEVIO packet
                // length.
                if (notifySent)
                    OnAmountChanged(task.Result, null);
            }
            else
            {
                // When there is no live connection, the packet is dropped and only a message is
                // raised.
                RaiseMessage("Not Connected");
            }
        }
    }
}
