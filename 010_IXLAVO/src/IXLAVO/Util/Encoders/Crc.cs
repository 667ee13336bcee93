/*
 * Provides table-driven checksums over byte arrays. Each static constructor precomputes a
 * 256-entry table for one polynomial, and each ComputeChecksum folds the input through that table
 * one byte at a time.
 */
using System.Security.Cryptography;

namespace IXLAVO.Util.Encoders
{
    /// <summary>
    ///     Bit-reversed Ethernet checksum
    /// </summary>
    public static class Crc32
    {
        /// <summary>
        /// Entry i is the CRC remainder of byte i alone, so one lookup replaces eight shift steps.
        /// </summary>
        private static readonly uint[] c_Lookup = new uint[256];

        static Crc32()
        {
            unchecked
            {
                var poly = 0xEDB88320u;
                c_Lookup = new uint[256];
                uint temp = 0;
                for (uint i = 0; i < c_Lookup.Length; i++)
                {
                    temp = i;
                    for (var j = 8; j > 0; j--)
                    {
                        if ((temp & 1) == 1)
                            temp = (temp >> 1) ^ poly;
                        else
                            temp >>= 1;
                    }
                    c_Lookup[i] = temp;
                }
            }
        }

        /// <summary>
        /// Standard reflected CRC-32 with initial value 0xFFFFFFFF and a final complement; the
        /// string "123456789" yields 0xCBF43926. A null array throws.
        /// </summary>
        public static uint ComputeChecksum(byte[] bytes)
        {
            unchecked
            {
                uint crc = 0xffffffff;
                for (var i = 0; i < bytes.Length; i++)
                {
                    var index = (byte) (((crc) & 0xff) ^ bytes[i]);
                    crc = (crc >> 8) ^ c_Lookup[index];
                }
                return ~crc;
            }
        }
    }

    /// <summary>
    /// Non-reflected CRC with polynomial 0x1021, processed most significant bit first.
    /// </summary>
    public static class Crc16
    {
        static ushort[] crctab;
        const ushort polynomial = 0x1021; //CRC-16-CCITT

        static Crc16()
        {
            //calculate the crctab
            crctab = new ushort[256];
            ushort crc, c;

            for (int i = 0; i < crctab.Length; i++)
            {
                crc = 0;
                c = (ushort) (i << 8);

                for (int j = 0; j < 8; j++)
                {
                    if (((crc ^ c) & 32768) != 0)
                        crc = (ushort) ((crc << 1) ^ polynomial);
                    else
                        crc = (ushort) (crc << 1);

                    c = (ushort) (c << 1);
                }

                crctab[i] = crc;
            }
        }

        public static ushort ComputeChecksum(byte[] data)
        {
            // Starts from 0 with no final XOR, matching the CRC-16/XMODEM parameters; "123456789"
            // gives 0x31C3.
            return ComputeChecksum(data, 0, data.Length, 0);
        }

        /// <summary>
        /// Passing one chunk's result as initialCRCValue for the next chunk gives the same value as
        /// a single pass over both. result &gt;&gt; 8 is at most 255, so the table index stays in
        /// range, and the cast to ushort drops the bits shifted out.
        /// </summary>
        public static ushort ComputeChecksum(byte[] data, int offset, int length, ushort initialCRCValue)
        {
            ushort result = initialCRCValue;
            for (int i = offset; i < offset + length; i++)
                result = (ushort) ((result << 8) ^ crctab[(result >> 8) ^ (0xff & data[i])]);
            return result;
        }
    }

    public static class Crc8
    {
        static byte[] crctab;
        const byte polynomial = 0xD5;

        static Crc8()
        {
            //calculate the crctab
            crctab = new byte[256];

            for (int c = 0; c < 256; ++c)
            {
                int crc = c;
                for (int i = 0; i < 8; ++i)
                {
                    // Only bit 7 is tested. Bits shifted above it never feed back into the low
                    // byte, and the cast to byte drops them.
                    if ((crc & 0x80) != 0)
                        crc = (crc << 1) ^ polynomial;
                    else
                        crc = crc << 1;
                }
                crctab[c] = (byte) crc;
            }
        }

        /// <summary>
        /// Starts from 0 with no final XOR; a null or empty array returns 0.
        /// </summary>
        public static byte ComputeChecksum(params byte[] bytes)
        {
            byte crc = 0;
            if (bytes != null && bytes.Length > 0)
            {
                foreach (byte b in bytes)
                {
                    crc = crctab[crc ^ b];
                }
            }
            return crc;
        }
    }
}
