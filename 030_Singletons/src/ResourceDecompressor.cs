using System.IO;

namespace Singletons
{
    /// <summary>
    /// Reader of the obfuscator's encrypted string resource. Its decoder is not shipped with this
    /// assembly, so no payload is returned and StringTable.ReadString stops naming the number.
    /// </summary>
    internal static class ResourceDecompressor
    {
        internal static byte[] c0dd1191f64c04078d4bc417599e092da(long magic, Stream stream)
        {
            return null;
        }
    }
}
