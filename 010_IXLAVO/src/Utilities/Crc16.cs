/*
 * Computes a 16-bit CRC with polynomial 0x1021, most significant bit first, using one table lookup
 * per byte. The static constructor fills the 256-entry table once, and both ComputeHash overloads
 * read it. The four-argument overload takes a starting value, so a CRC can be carried across
 * several slices.
 */
namespace Utilities
{
    // Implementation of CRC16 algorithm.
    public static class Crc16
    {
        // Default mask is XModem
        // See http://crcutil.sourceforge.net/rocksoft.html
        // x16 + x12 + x5 + x + 1
        private const ushort Polynomial = 0x1021;
        private static ushort[] table;

        static Crc16()
        {
            table = new ushort[256];
            for (int i = 0; i < table.Length; i++)
            {
                // Each entry is the CRC of byte i, starting from zero and shifted through eight
                // rounds.
                ushort crc = 0, value = (ushort)(i << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    if (((crc ^ value) & (ushort)(1 << 15)) != 0)
                    {
                        crc = (ushort)((crc << 1) ^ Polynomial);
                    }
                    else
                    {
                        crc = (ushort)(crc << 1);
                    }

                    value <<= 1;
                }

                // CRC16-XModem
                table[i] = crc;
            }
        }

        public static ushort ComputeHash(byte[] data)
        {
            return ComputeHash(data, 0, data.Length, 0);
        }

        /// <summary>
        /// offset and count must lie inside data; passing an earlier result as initial continues
        /// that CRC.
        /// </summary>
        public static ushort ComputeHash(byte[] data, int offset, int count, ushort initial)
        {
            ushort crc = initial;
            for (int index = offset; index < offset + count; index++)
            {
                // index = (x >> 8) ^ value; x = (x << 8) ^ LUT[index];
                crc = (ushort)((crc << 8) ^ table[(((crc >> 8) ^ (0xFF & data[index])))]);
            }

            return crc;
        }
    }
}
