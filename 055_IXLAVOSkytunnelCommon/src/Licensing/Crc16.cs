namespace IXLAVO.Skytunnel.Common.Licensing
{
    public static class Crc16
    {

        static ushort[] table;
        /// <summary>
        /// 4129 is 0x1021, the CCITT polynomial, processed MSB-first.
        /// </summary>
        const ushort poly = 4129;
        /// <summary>
        /// Generates the CRC16 table used for computing checksums
        /// </summary>
        static Crc16()
        {
            table = new ushort[256];

            for (int i = 0; i < table.Length; ++i)
            {
                ushort value = 0;
                ushort temp = (ushort)(i << 8);
                for (int j = 0; j < 8; ++j)
                {
                    if (((value ^ temp) & 0x8000) != 0)
                    {
                        value = (ushort)((value << 1) ^ poly);
                    }
                    else
                    {
                        value <<= 1;
                    }
                    temp <<= 1;
                }
                table[i] = value;
            }
        }

        /// <summary>
        /// Calculates a CRC16 checksum for the data from an initial value of zero
        /// </summary>
        /// <param name="data">The array to generate checksum for</param>
        /// <returns>Calculated checksum</returns>
        public static ushort ComputeChecksum(byte[] data)
        {
            // Starts from zero, not 0xFFFF, so results differ from the CCITT-FALSE variant.
            return ComputeChecksum(data, 0, data.Length, 0);
        }

        /// <summary>
        /// Computes a CRC16 Checksum from an initial CRC value
        /// </summary>
        /// <param name="data">The byte array containing data to generate checksum for</param>
        /// <param name="offset">The index to start calculating from</param>
        /// <param name="length">Number of bytes to calculate</param>
        /// <param name="initialCRCValue">The initial CRC value to calculate from</param>
        /// <returns>Calculated CRC</returns>
        public static ushort ComputeChecksum(byte[] data, int offset, int length, ushort initialCRCValue)
        {
            ushort crc = initialCRCValue;
            // Passing a previous result as initialCRCValue continues a checksum across chunks.
            for (int i = offset; i < (offset + length); i++)
            {
                crc = (ushort)((crc << 8) ^ table[(((crc >> 8) ^ (0xff & data[i])))]);
            }
            return crc;
        }
    }
}
