namespace IXLAVO.Skytunnel.Common.Licensing
{
    public static class Crc32
    {
        static uint[] table;

        /// <summary>
        /// Generates the CRC32 table used for computing checksums
        /// </summary>
        static Crc32()
        {
            // Reflected form of the standard CRC-32 polynomial.
            uint poly = 0xedb88320;
            table = new uint[256];
            uint temp = 0;
            for( uint i = 0; i < table.Length; ++i)
            {
                temp = i;
                for (int j = 8; j > 0; --j)
                {
                    if( (temp & 1) == 1)
                    {
                        temp = (uint)((temp >> 1) ^ poly);
                    }
                    else
                    {
                        temp >>= 1;
                    }
                }
                table[i] = temp;
            }
        }

        /// <summary>
        /// Calculates a CRC32 checksum for the given data
        /// </summary>
        /// <param name="bytes">Bytes to calculate checksum of</param>
        /// <returns>Calculated checksum</returns>
        public static uint ComputeChecksum(byte[] bytes)
        {
            // Standard CRC-32: start at all ones and invert at the end, so an empty array returns
            // 0.
            uint crc = 0xffffffff;
            for (int i = 0; i < bytes.Length; ++i)
            {
                byte index = (byte)(((crc) & 0xff) ^ bytes[i]);
                crc = (uint)((crc >> 8) ^ table[index]);
            }
            return ~crc;
        }
    }
}
