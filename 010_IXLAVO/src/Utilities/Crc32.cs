namespace Utilities
{
    // Implementation of CRC32 algorithm.
    public static class Crc32
    {
        private static uint[] table;

        // Default mask is reversed of:
        // x32 + x26 + x23 + x22 + x16 + x12 + x11 + x10 + x8 + x7 + x5 + x4 + x2 + x + 1
        // See http://crcutil.sourceforge.net/rocksoft.html
        static Crc32()
        {
            // Reflected form of the polynomial, so the table shifts right, least significant bit
            // first.
            uint polynomial = (unchecked((uint)(0xEDB88320)));
            table = new uint[256];
            uint crc = 0;
            for (uint i = 0; i < table.Length; i++)
            {
                crc = i;
                for (int bit = 8; bit > 0; bit--)
                {
                    if ((crc & 1) == 1)
                    {
                        crc = (uint)((crc >> 1) ^ polynomial);
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }

                table[i] = crc;
            }
        }

        /// <summary>
        /// Standard CRC-32: start at all ones, then invert at the end. "123456789" gives
        /// 0xCBF43926, and an empty array gives 0.
        /// </summary>
        public static uint ComputeHash(byte[] data)
        {
            uint crc = uint.MaxValue;

            for (int index = 0; index < data.Length; index++)
            {
                byte tableIndex = (byte)(((crc & 0xFF) ^ data[index]));
                crc = (uint)((crc >> 8) ^ table[tableIndex]);
            }

            return ~crc;
        }
    }
}
