// Stand-in for the SnmpSharpNet library: SNMP v1 and v2c trap packets (encode and decode), the trap sender
// and the UDP socket that listens for traps. Only the members that Security calls.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace SnmpSharpNet
{
    public abstract class SnmpPacket
    {
        public OctetString Community { get; set; } = new OctetString("public");

        /// <summary>The version field of an SNMP message: 0 for v1, 1 for v2c.</summary>
        public static int GetProtocolVersion(byte[] buffer, int length)
        {
            var message = new BerReader(buffer, 0, length).Sequence(SnmpConstants.SMI_SEQUENCE);
            return message.Integer();
        }

        public abstract int decode(byte[] buffer, int length);
        public abstract byte[] encode();

        private protected BerReader DecodeHeader(byte[] buffer, int length, int expectedVersion, out BerReader outer)
        {
            outer = new BerReader(buffer, 0, length);
            var message = outer.Sequence(SnmpConstants.SMI_SEQUENCE);
            int version = message.Integer();
            if (version != expectedVersion) throw new SnmpException($"Expected SNMP version {expectedVersion}, found {version}.");
            Community = (OctetString)message.Expect(SnmpConstants.SMI_STRING);
            return message;
        }

        private protected byte[] EncodeMessage(int version, byte pduType, byte[] pduContent)
        {
            var message = new MemoryStream();
            new Integer32(version).Encode(message);
            Community.Encode(message);
            Ber.Write(message, pduType, pduContent);
            var output = new MemoryStream();
            Ber.Write(output, SnmpConstants.SMI_SEQUENCE, message.ToArray());
            return output.ToArray();
        }
    }

    /// <summary>The SNMP v1 Trap-PDU.</summary>
    public class TrapPdu
    {
        public Oid Enterprise { get; set; } = new Oid("0.0");
        public IpAddress AgentAddress { get; set; } = new IpAddress(IPAddress.Any);
        public int Generic { get; set; }
        public int Specific { get; set; }
        public uint TimeStamp { get; set; }
        public VbCollection VbList { get; set; } = new VbCollection();
        public int VbCount => VbList.Count;
    }

    public class SnmpV1TrapPacket : SnmpPacket
    {
        public TrapPdu Pdu { get; } = new TrapPdu();

        public override int decode(byte[] buffer, int length)
        {
            var message = DecodeHeader(buffer, length, 0, out var outer);
            var pdu = message.Sequence(SnmpConstants.TRAP);
            Pdu.Enterprise = (Oid)pdu.Expect(SnmpConstants.SMI_OBJECTID);
            Pdu.AgentAddress = (IpAddress)pdu.Expect(SnmpConstants.SMI_IPADDRESS);
            Pdu.Generic = pdu.Integer();
            Pdu.Specific = pdu.Integer();
            Pdu.TimeStamp = ((UInteger32)pdu.Expect(SnmpConstants.SMI_TIMETICKS)).Value;
            Pdu.VbList = VbCollection.Decode(pdu);
            return outer.Position;
        }

        public override byte[] encode()
        {
            var pdu = new MemoryStream();
            Pdu.Enterprise.Encode(pdu);
            Pdu.AgentAddress.Encode(pdu);
            new Integer32(Pdu.Generic).Encode(pdu);
            new Integer32(Pdu.Specific).Encode(pdu);
            new TimeTicks(Pdu.TimeStamp).Encode(pdu);
            Ber.Write(pdu, SnmpConstants.SMI_SEQUENCE, Pdu.VbList.Encode());
            return EncodeMessage(0, SnmpConstants.TRAP, pdu.ToArray());
        }
    }

    /// <summary>The SNMP v2 PDU as used for traps: sysUpTime and snmpTrapOID are kept apart from VbList.</summary>
    public class Pdu
    {
        public byte Type { get; set; } = SnmpConstants.V2TRAP;
        public int RequestId { get; set; }
        public int ErrorStatus { get; set; }
        public int ErrorIndex { get; set; }
        public TimeTicks TrapSysUpTime { get; set; } = new TimeTicks(0);
        public Oid TrapObjectID { get; set; } = new Oid("0.0");
        public VbCollection VbList { get; set; } = new VbCollection();
        public int VbCount => VbList.Count;
    }

    public class SnmpV2Packet : SnmpPacket
    {
        public Pdu Pdu { get; } = new Pdu();

        public override int decode(byte[] buffer, int length)
        {
            var message = DecodeHeader(buffer, length, 1, out var outer);
            var tag = message.Next(out var content);
            Pdu.Type = tag;
            var pdu = new BerReader(content, 0, content.Length);
            Pdu.RequestId = pdu.Integer();
            Pdu.ErrorStatus = pdu.Integer();
            Pdu.ErrorIndex = pdu.Integer();
            var list = VbCollection.Decode(pdu);
            if (tag == SnmpConstants.V2TRAP)
            {
                // A v2 trap starts with sysUpTime.0 and snmpTrapOID.0; they are taken out of the list.
                if (list.Count > 0 && list[0].Oid.Equals(SnmpConstants.SysUpTime))
                {
                    Pdu.TrapSysUpTime = new TimeTicks((list[0].Value as UInteger32)?.Value ?? 0);
                    list.RemoveAt(0);
                }
                if (list.Count > 0 && list[0].Oid.Equals(SnmpConstants.TrapObjectId))
                {
                    Pdu.TrapObjectID = list[0].Value as Oid ?? new Oid("0.0");
                    list.RemoveAt(0);
                }
            }
            Pdu.VbList = list;
            return outer.Position;
        }

        public override byte[] encode()
        {
            var list = new VbCollection();
            if (Pdu.Type == SnmpConstants.V2TRAP)
            {
                list.Add(SnmpConstants.SysUpTime, Pdu.TrapSysUpTime);
                list.Add(SnmpConstants.TrapObjectId, Pdu.TrapObjectID);
            }
            foreach (var vb in Pdu.VbList) list.Add(vb);
            var pdu = new MemoryStream();
            new Integer32(Pdu.RequestId).Encode(pdu);
            new Integer32(Pdu.ErrorStatus).Encode(pdu);
            new Integer32(Pdu.ErrorIndex).Encode(pdu);
            Ber.Write(pdu, SnmpConstants.SMI_SEQUENCE, list.Encode());
            return EncodeMessage(1, Pdu.Type, pdu.ToArray());
        }
    }

    public class TrapAgent
    {
        private static int _requestId = new Random().Next(1, int.MaxValue / 2);

        /// <summary>Sends an SNMP v2c trap to the receiver's UDP port.</summary>
        public void SendV2Trap(IpAddress receiver, int receiverPort, string community, uint senderUpTime, Oid trapObjectID, VbCollection varList)
        {
            var packet = new SnmpV2Packet { Community = new OctetString(community ?? string.Empty) };
            packet.Pdu.RequestId = System.Threading.Interlocked.Increment(ref _requestId);
            packet.Pdu.TrapSysUpTime = new TimeTicks(senderUpTime);
            packet.Pdu.TrapObjectID = trapObjectID;
            packet.Pdu.VbList = varList ?? new VbCollection();
            var bytes = packet.encode();
            using (var client = new UdpClient(receiver.ToIPAddress().AddressFamily))
            {
                client.Send(bytes, bytes.Length, new IPEndPoint(receiver.ToIPAddress(), receiverPort));
            }
        }
    }

    public delegate void UDPReceiveDataHandler(UDPSocket sender, EndPoint endPoint, byte[] data, int length);

    /// <summary>A UDP socket bound to a local end point that raises DataReceived for each datagram.</summary>
    public class UDPSocket
    {
        private readonly IPEndPoint _localEndPoint;
        private UdpClient _client;

        public UDPSocket(IPEndPoint localEndPoint)
        {
            _localEndPoint = localEndPoint;
        }

        public event UDPReceiveDataHandler DataReceived;

        public void Open()
        {
            if (_client != null) return;
            _client = new UdpClient(_localEndPoint);
        }

        public void BeginReceive()
        {
            var client = _client ?? throw new InvalidOperationException("The socket is not open.");
            client.BeginReceive(OnReceive, client);
        }

        public void Close()
        {
            var client = _client;
            _client = null;
            client?.Close();
        }

        private void OnReceive(IAsyncResult result)
        {
            var client = (UdpClient)result.AsyncState;
            IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
            byte[] data;
            try
            {
                data = client.EndReceive(result, ref remote);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                if (_client == client) BeginReceive();
                return;
            }
            if (_client == client) BeginReceive();
            DataReceived?.Invoke(this, remote, data, data.Length);
        }
    }
}
