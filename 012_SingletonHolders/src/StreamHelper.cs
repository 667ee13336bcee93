using System;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// Byte copying the record decoder calls: the first count bytes of one buffer into the start of another.
    /// </summary>
    internal static class StreamHelper
    {
        internal static void FastByteArrayCopy(byte[] source, byte[] destination, int count)
        {
            Buffer.BlockCopy(source, 0, destination, 0, count);
        }
    }
}
