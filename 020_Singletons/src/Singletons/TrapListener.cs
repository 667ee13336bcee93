/*
 * Receives SNMP v1 and v2 traps over UDP on every local address at one port and turns them into
 * SNMPTrapMessage events. The constructor creates the socket and hooks OnDataReceived but does not
 * open it, so Start must be called before any data arrives. Dispose closes the socket and drops
 * all subscribers. For each datagram, OnDataReceived reads the protocol version and picks a
 * decoder. Any other version is ignored, and decode or handler errors are logged, not thrown. Each
 * decoder raises TrapReceived once per variable binding, so a trap with no bindings raises
 * nothing.
 */
namespace Singletons
{
    using IXLAVO.Logging;
    using IXLAVO.Util;
    using SnmpSharpNet;
    using UDPSocket = SnmpSharpNet.UDPSocket;
    using UDPReceiveDataHandler = SnmpSharpNet.UDPReceiveDataHandler;
    using System;
    using System.Net;

    public class TrapListener : IDisposable
    {
        #region Const Fields and Read-only Fields

        /// <summary>
        ///     The port to listen on
        /// </summary>
        private readonly int port;

        /// <summary>
        ///     Will listen on ip:port for incoming snmp trap messages
        ///     Version 1 or 2
        /// </summary>
        private UDPSocket socket;
        #endregion

        #region Events

        /// <summary>
        /// Raised once per variable binding, from inside the receive callback's try block.
        /// </summary>
        public event EventHandler<TrapReceivedEventArgs> TrapReceived;
        #endregion

        #region Methods

        // only v1 and v2 supported
        public TrapListener(int port)
        {
            this.port = port;
            // The socket exists from construction on, so Start and Dispose assume it is not null.
            this.InitializeSocket();
        }

        public void Start()
        {
            // The socket is opened before BeginReceive, since receiving needs a bound socket.
            this.socket.Open();
            this.socket.BeginReceive();
            return;
        }

        public void Dispose()
        {
            this.socket.Close();
            // Dropping subscribers stops further events from reaching the service after disposal.
            this.TrapReceived = null;
            return;
        }

        private void InitializeSocket()
        {
            // IPAddress.Any binds all local interfaces on the given port.
            var endPoint = new IPEndPoint(IPAddress.Any, this.port);
            this.socket = new UDPSocket(endPoint);
            this.socket.DataReceived += new UDPReceiveDataHandler(this.OnDataReceived);
        }

        /// <summary>
        /// Copies the v1 PDU header (agent address, enterprise, generic, specific, timestamp,
        /// binding count) into every message. TrapOid and ValueOid both take the binding's OID.
        /// </summary>
        private void ProcessV1Trap(EndPoint endPoint, byte[] data, int length)
        {
            var packet = new SnmpV1TrapPacket();
            var decodedLength =
                packet.decode(data, length);
            foreach (Vb variable in packet.Pdu.VbList)
            {
                var message = new IXLAVO.Integriti.Common.Communication.SNMPTrapMessage();
                message.AgentAddress = packet.Pdu.AgentAddress.ToString();
                message.Enterprise = packet.Pdu.Enterprise.ToString();
                message.Generic = packet.Pdu.Generic;
                message.Specific = packet.Pdu.Specific;
                message.TimeStamp = packet.Pdu.TimeStamp;
                message.VariableCount = packet.Pdu.VbCount.ToString();
                message.TrapOid = variable.Oid.ToString();
                message.ValueOid = variable.Oid.ToString();
                message.Value = variable.Value.ToString();
                message.ASNType = SnmpConstants.GetTypeName(variable.Value.Type);
                this.RaiseTrapReceived(message);
            }
        }

        /// <summary>
        /// A v2 trap PDU has no agent-address field, so the sender's endpoint is used instead. The
        /// trap OID comes from the PDU rather than from each binding.
        /// </summary>
        private void ProcessV2Trap(EndPoint endPoint, byte[] data, int length)
        {
            var packet = new SnmpV2Packet();
            var decodedLength =
                packet.decode(data, length);
            foreach (Vb variable in packet.Pdu.VbList)
            {
                var message = new IXLAVO.Integriti.Common.Communication.SNMPTrapMessage();
                message.AgentAddress = endPoint.ToString();
                message.Community = packet.Community.ToString();
                message.TrapOid = packet.Pdu.TrapObjectID.ToString();
                message.ValueOid = variable.Oid.ToString();
                message.ASNType = SnmpConstants.GetTypeName(variable.Value.Type);
                message.Value = variable.Value.ToString();
                this.RaiseTrapReceived(message);
            }
        }

        private void RaiseTrapReceived(IXLAVO.Integriti.Common.Communication.SNMPTrapMessage message)
        {
            // Copying to a local keeps a concurrent Dispose, which nulls the event, from causing a
            // NullReferenceException between the check and the call.
            var handler = this.TrapReceived;
            if (handler != null)
            {
                handler(this, new TrapReceivedEventArgs(message));
            }

            return;
        }

        private void OnDataReceived(UDPSocket sender, EndPoint endPoint, byte[] data, int length)
        {
            try
            {
                // Under SNMP encoding, version 0 is v1 and 1 is v2c. Other values, such as v3,
                // match no case and the datagram is dropped.
                var version = SnmpPacket.GetProtocolVersion(data, length);

                switch (version)
                {
                    case 0:
                        this.ProcessV1Trap(endPoint: endPoint, data: data, length: length);
                        break;
                    case 1:
                        this.ProcessV2Trap(endPoint: endPoint, data: data, length: length);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Handlers run inside this try, so a handler exception aborts the remaining
                // bindings of that datagram and is logged here.
                Log.WriteException(
                    LogLevel.Error,
                    ex,
                    ResourceStrings.FromMilliseconds(155354),
                    new object[0]);
            }
        }
        #endregion
    }
}
