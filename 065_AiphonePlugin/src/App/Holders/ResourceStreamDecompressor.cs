using System.IO;

namespace App.Holders
{
    /// <summary>
    /// Reader of the obfuscator's encrypted string resource. Its decoder is not shipped with this
    /// assembly, so no payload is returned and ResourceTable.ReadString stops naming the number.
    /// </summary>
    internal static class ResourceStreamDecompressor
    {
        internal static byte[] Decompress(long magic, Stream stream)
        {
            return null;
        }
    }
}
