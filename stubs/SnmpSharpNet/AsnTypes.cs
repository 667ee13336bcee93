// Stand-in for the SnmpSharpNet library: the SNMP value types with their BER (ASN.1) encoding and decoding,
// only the members that Security calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace SnmpSharpNet
{
    public static class SnmpConstants
    {
        public const byte SMI_INTEGER = 0x02, SMI_STRING = 0x04, SMI_NULL = 0x05, SMI_OBJECTID = 0x06, SMI_SEQUENCE = 0x30,
            SMI_IPADDRESS = 0x40, SMI_COUNTER32 = 0x41, SMI_GAUGE32 = 0x42, SMI_TIMETICKS = 0x43, SMI_OPAQUE = 0x44, SMI_COUNTER64 = 0x46,
            TRAP = 0xA4, V2TRAP = 0xA7;

        public static readonly Oid SysUpTime = new Oid("1.3.6.1.2.1.1.3.0");
        public static readonly Oid TrapObjectId = new Oid("1.3.6.1.6.3.1.1.4.1.0");

        public static string GetTypeName(byte type)
        {
            switch (type)
            {
                case SMI_INTEGER: return "Integer32";
                case SMI_STRING: return "OctetString";
                case SMI_NULL: return "Null";
                case SMI_OBJECTID: return "ObjectId";
                case SMI_IPADDRESS: return "IPAddress";
                case SMI_COUNTER32: return "Counter32";
                case SMI_GAUGE32: return "Gauge32";
                case SMI_TIMETICKS: return "TimeTicks";
                case SMI_OPAQUE: return "Opaque";
                case SMI_COUNTER64: return "Counter64";
                default: return "Unknown";
            }
        }
    }

    /// <summary>A BER-encoded SNMP value: its tag and its content bytes.</summary>
    public abstract class AsnType
    {
        protected AsnType(byte type) { Type = type; }

        public byte Type { get; protected set; }

        internal abstract byte[] Content();

        internal void Encode(Stream output) => Ber.Write(output, Type, Content());

        internal static AsnType Decode(byte type, byte[] content)
        {
            switch (type)
            {
                case SnmpConstants.SMI_INTEGER: return new Integer32((int)Ber.ToSigned(content));
                case SnmpConstants.SMI_STRING: return new OctetString(content);
                case SnmpConstants.SMI_NULL: return new Null();
                case SnmpConstants.SMI_OBJECTID: return new Oid(Ber.ToOid(content));
                case SnmpConstants.SMI_IPADDRESS: return new IpAddress(new IPAddress(content));
                case SnmpConstants.SMI_COUNTER32:
                case SnmpConstants.SMI_GAUGE32:
                case SnmpConstants.SMI_TIMETICKS:
                    return new UInteger32(type, (uint)Ber.ToUnsigned(content));
                case SnmpConstants.SMI_COUNTER64: return new Counter64(Ber.ToUnsigned(content));
                default: return new OctetString(content) { Type = type };
            }
        }
    }

    public class Integer32 : AsnType
    {
        public Integer32(int value) : base(SnmpConstants.SMI_INTEGER) { Value = value; }
        public int Value { get; }
        internal override byte[] Content() => Ber.FromSigned(Value);
        public override string ToString() => Value.ToString();
    }

    /// <summary>Counter32, Gauge32 and TimeTicks: unsigned 32-bit values under their own tags.</summary>
    public class UInteger32 : AsnType
    {
        public UInteger32(byte type, uint value) : base(type) { Value = value; }
        public uint Value { get; }
        internal override byte[] Content() => Ber.FromUnsigned(Value);
        public override string ToString() => Value.ToString();
    }

    public class TimeTicks : UInteger32
    {
        public TimeTicks(uint value) : base(SnmpConstants.SMI_TIMETICKS, value) { }
    }

    public class Counter64 : AsnType
    {
        public Counter64(ulong value) : base(SnmpConstants.SMI_COUNTER64) { Value = value; }
        public ulong Value { get; }
        internal override byte[] Content() => Ber.FromUnsigned(Value);
        public override string ToString() => Value.ToString();
    }

    public class OctetString : AsnType
    {
        private readonly byte[] _data;
        public OctetString(string value) : this(Encoding.UTF8.GetBytes(value ?? string.Empty)) { }
        public OctetString(byte[] data) : base(SnmpConstants.SMI_STRING) { _data = data ?? new byte[0]; }
        public byte[] ToArray() => (byte[])_data.Clone();
        internal override byte[] Content() => _data;

        /// <summary>Readable text as it is; other bytes as hex pairs.</summary>
        public override string ToString()
        {
            bool printable = _data.All(b => b >= 0x20 && b < 0x7F || b == 0x0A || b == 0x0D || b == 0x09);
            return printable ? Encoding.UTF8.GetString(_data) : string.Join(" ", _data.Select(b => b.ToString("x2")));
        }
    }

    public class Null : AsnType
    {
        public Null() : base(SnmpConstants.SMI_NULL) { }
        internal override byte[] Content() => new byte[0];
        public override string ToString() => "Null";
    }

    public class Oid : AsnType
    {
        private readonly uint[] _arcs;

        public Oid(string value) : base(SnmpConstants.SMI_OBJECTID)
        {
            _arcs = (value ?? string.Empty).Trim('.').Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Select(uint.Parse).ToArray();
        }

        public Oid(uint[] arcs) : base(SnmpConstants.SMI_OBJECTID) { _arcs = arcs; }

        public uint[] ToArray() => (uint[])_arcs.Clone();
        internal override byte[] Content() => Ber.FromOid(_arcs);
        public override string ToString() => string.Join(".", _arcs);
        public override bool Equals(object obj) => obj is Oid other && other._arcs.SequenceEqual(_arcs);
        public override int GetHashCode() => ToString().GetHashCode();
    }

    public class IpAddress : AsnType
    {
        private readonly IPAddress _address;
        public IpAddress(IPAddress address) : base(SnmpConstants.SMI_IPADDRESS) { _address = address ?? IPAddress.Any; }
        public IpAddress(string address) : this(IPAddress.Parse(address)) { }
        public IPAddress ToIPAddress() => _address;
        internal override byte[] Content() => _address.GetAddressBytes();
        public override string ToString() => _address.ToString();
    }

    /// <summary>One variable binding: an object identifier and its value.</summary>
    public class Vb
    {
        public Vb(Oid oid, AsnType value) { Oid = oid; Value = value ?? new Null(); }
        public Oid Oid { get; set; }
        public AsnType Value { get; set; }
    }

    public class VbCollection : IEnumerable<Vb>
    {
        private readonly List<Vb> _items = new List<Vb>();
        public int Count => _items.Count;
        public Vb this[int index] => _items[index];
        public void Add(Vb vb) => _items.Add(vb);
        public void Add(Oid oid, AsnType value) => _items.Add(new Vb(oid, value));
        public void Add(string oid) => _items.Add(new Vb(new Oid(oid), new Null()));
        internal void RemoveAt(int index) => _items.RemoveAt(index);
        public IEnumerator<Vb> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal byte[] Encode()
        {
            var list = new MemoryStream();
            foreach (var vb in _items)
            {
                var binding = new MemoryStream();
                vb.Oid.Encode(binding);
                vb.Value.Encode(binding);
                Ber.Write(list, SnmpConstants.SMI_SEQUENCE, binding.ToArray());
            }
            return list.ToArray();
        }

        internal static VbCollection Decode(BerReader reader)
        {
            var result = new VbCollection();
            var list = reader.Sequence(SnmpConstants.SMI_SEQUENCE);
            while (!list.AtEnd)
            {
                var binding = list.Sequence(SnmpConstants.SMI_SEQUENCE);
                var oid = (Oid)binding.Expect(SnmpConstants.SMI_OBJECTID);
                result.Add(oid, binding.Value());
            }
            return result;
        }
    }
}
