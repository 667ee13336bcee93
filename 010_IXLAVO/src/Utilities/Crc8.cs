/*
 * Computes an 8-bit CRC with polynomial 0xD5, most significant bit first, starting at zero with no
 * final XOR. The static constructor builds the 256-entry table, which ComputeHash indexes once per
 * byte.
 */
namespace Utilities
{
    // Implementation of CRC8 algorithm.
    public static class Crc8
    {
        // See http://crcutil.sourceforge.net/rocksoft.html
        // x8 + x7 + x6 + x4 + x2 + 1
        private const byte Polynomial = 0xD5;
        private static byte[] table;

        static Crc8()
        {
            table = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                // crc is an int, so bits pushed past bit 7 build up above it; only bit 7 is
                // tested, and the byte cast drops them.
                int crc = i;
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 0x80) != 0)
                    {
                        crc = (crc << 1) ^ Polynomial;
                    }
                    else
                    {
                        crc <<= 1;
                    }
                }

                table[i] = (byte)crc;
            }
        }

        public static byte ComputeHash(params byte[] data)
        {
            byte crc = 0x00;
            // Null or empty input returns 0.
            if (data != null && data.Length > 0)
            {
                foreach (var value in data)
                {
                    crc = table[crc ^ value];
                }
            }

            return crc;
        }
    }
}
