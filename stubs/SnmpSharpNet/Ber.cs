// Stand-in for the SnmpSharpNet library: BER (ASN.1) encoding helpers behind its SNMP types.
using System;
using System.Collections.Generic;
using System.IO;

namespace SnmpSharpNet
{
    internal static class Ber
    {
        public static void Write(Stream output, byte tag, byte[] content)
        {
            output.WriteByte(tag);
            int length = content.Length;
            if (length < 0x80)
            {
                output.WriteByte((byte)length);
            }
            else
            {
                var bytes = new List<byte>();
                for (int l = length; l > 0; l >>= 8) bytes.Insert(0, (byte)l);
                output.WriteByte((byte)(0x80 | bytes.Count));
                foreach (var b in bytes) output.WriteByte(b);
            }
            output.Write(content, 0, content.Length);
        }

        public static byte[] FromSigned(long value)
        {
            var bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            } while (!((value == 0 && (bytes[0] & 0x80) == 0) || (value == -1 && (bytes[0] & 0x80) != 0)));
            return bytes.ToArray();
        }

        public static byte[] FromUnsigned(ulong value)
        {
            var bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            } while (value != 0);
            if ((bytes[0] & 0x80) != 0) bytes.Insert(0, 0);
            return bytes.ToArray();
        }

        public static long ToSigned(byte[] content)
        {
            if (content.Length == 0) return 0;
            long value = (sbyte)content[0];
            for (int i = 1; i < content.Length; i++) value = (value << 8) | content[i];
            return value;
        }

        public static ulong ToUnsigned(byte[] content)
        {
            ulong value = 0;
            foreach (var b in content) value = (value << 8) | b;
            return value;
        }

        public static byte[] FromOid(uint[] arcs)
        {
            var output = new List<byte>();
            if (arcs.Length == 0) return output.ToArray();
            var subIds = new List<uint> { arcs[0] * 40 + (arcs.Length > 1 ? arcs[1] : 0) };
            for (int i = 2; i < arcs.Length; i++) subIds.Add(arcs[i]);
            foreach (var subId in subIds)
            {
                var chunk = new List<byte> { (byte)(subId & 0x7F) };
                for (uint v = subId >> 7; v > 0; v >>= 7) chunk.Insert(0, (byte)(0x80 | (v & 0x7F)));
                output.AddRange(chunk);
            }
            return output.ToArray();
        }

        public static uint[] ToOid(byte[] content)
        {
            var arcs = new List<uint>();
            uint value = 0;
            foreach (var b in content)
            {
                value = (value << 7) | (uint)(b & 0x7F);
                if ((b & 0x80) != 0) continue;
                if (arcs.Count == 0)
                {
                    uint first = Math.Min(value / 40, 2);
                    arcs.Add(first);
                    arcs.Add(value - first * 40);
                }
                else
                {
                    arcs.Add(value);
                }
                value = 0;
            }
            return arcs.ToArray();
        }
    }

    /// <summary>Reads BER elements one after another from a byte range.</summary>
    internal class BerReader
    {
        private readonly byte[] _data;
        private int _position;
        private readonly int _end;

        public BerReader(byte[] data, int offset, int end)
        {
            if (end > data.Length) throw new SnmpException("Packet is shorter than its length.");
            _data = data;
            _position = offset;
            _end = end;
        }

        public bool AtEnd => _position >= _end;
        public int Position => _position;

        public byte Next(out byte[] content)
        {
            if (_position + 2 > _end) throw new SnmpException("Truncated packet.");
            byte tag = _data[_position++];
            int length = _data[_position++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                if (count == 0 || count > 4 || _position + count > _end) throw new SnmpException("Invalid length.");
                length = 0;
                for (int i = 0; i < count; i++) length = (length << 8) | _data[_position++];
            }
            if (length < 0 || _position + length > _end) throw new SnmpException("Truncated packet.");
            content = new byte[length];
            Buffer.BlockCopy(_data, _position, content, 0, length);
            _position += length;
            return tag;
        }

        public BerReader Sequence(byte expectedTag)
        {
            var tag = Next(out var content);
            if (tag != expectedTag) throw new SnmpException($"Expected tag 0x{expectedTag:x2}, found 0x{tag:x2}.");
            return new BerReader(content, 0, content.Length);
        }

        public AsnType Value()
        {
            var tag = Next(out var content);
            return AsnType.Decode(tag, content);
        }

        public int Integer() => ((Integer32)Expect(SnmpConstants.SMI_INTEGER)).Value;

        public AsnType Expect(byte tag)
        {
            var value = Value();
            if (value.Type != tag) throw new SnmpException($"Expected tag 0x{tag:x2}, found 0x{value.Type:x2}.");
            return value;
        }
    }

    public class SnmpException : Exception
    {
        public SnmpException(string message) : base(message) { }
    }
}
