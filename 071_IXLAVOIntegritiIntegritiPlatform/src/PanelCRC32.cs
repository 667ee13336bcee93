namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// CRC-32 (reflected polynomial 0xEDB88320) over the first <c>length</c> bytes of a buffer, from a given start value.
    /// </summary>
    public static class PanelCRC32
    {
        private static readonly uint[] Table = BuildTable();

        private static uint[] BuildTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[i] = c;
            }
            return table;
        }

        public static uint ComputeChecksum(byte[] data, uint crc, uint offset, int length)
        {
            for (long i = offset; i < offset + length; i++)
                crc = Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }
}
