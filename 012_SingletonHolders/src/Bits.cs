using System;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// Byte-order helpers of the packet codec.
    /// </summary>
    internal static class Bits
    {
        internal static void ReverseByteArrayInPlace(byte[] bytes)
        {
            Array.Reverse(bytes);
        }
    }
}
