namespace IXLAVO.Skytunnel.Common.Licensing
{
    public static class Crc8
    {

        static byte[] table;
        /// <summary>
        /// Polynomial 0xD5, MSB-first; the shifted value exceeds a byte and is truncated on
        /// storing.
        /// </summary>
        const byte poly = 0xd5;
        /// <summary>
        /// Generates the CRC8 table used for computing checksums
        /// </summary>
        static Crc8()
        {
            table = new byte[256];

            for (int i = 0; i < 256; ++i)
            {
                int temp = i;
                for (int j = 0; j < 8; ++j)
                {
                    if ((temp & 0x80) != 0)
                    {
                        temp = (temp << 1) ^ poly;
                    }
                    else
                    {
                        temp <<= 1;
                    }
                }
                table[i] = (byte)temp;
            }
        }

        /// <summary>
        /// Calculates a CRC8 checksum of the given data
        /// </summary>
        /// <param name="bytes">Byte array to calculate checksum of</param>
        /// <returns>Calculated checksum</returns>
        public static byte ComputeChecksum(params byte[] bytes)
        {
            byte crc = 0;
            // Null or empty input yields 0.
            if (bytes != null && bytes.Length > 0)
            {
                foreach (byte b in bytes)
                {
                    crc = table[crc ^ b];
                }
            }
            return crc;
        }
    }
}
