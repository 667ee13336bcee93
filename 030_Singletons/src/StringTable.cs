using System;
using System.Reflection;
using System.Resources;
using System.Text;

namespace Singletons
{
    /// <summary>
    /// Reads length-prefixed UTF-16 strings from one resource blob that is loaded once in the
    /// static constructor.
    /// </summary>
    internal sealed class StringTable
    {
        internal static readonly byte[] stringData;
        internal readonly int resourceLength;
        static StringTable()
        {
            if (stringData == null)
            {
                var resourceName = "SVIuSW50ZWdyaXRpLkludGVncmF0aW9uLlNlcnZlckNvcmUk";
                var nameBytes = Convert.FromBase64String(resourceName); 
                resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                stringData = ResourceDecompressor.c0dd1191f64c04078d4bc417599e092da(97L, resourceStream);
            }
        }

        /// <summary>
        /// The offset points at a length prefix. If the top bit is clear, the length is one byte,
        /// up to 127. With prefix 10, it is two bytes giving 14 bits, for example 0x81 0x02 gives
        /// 258. With prefix 11, it is four bytes giving 30 bits.
        /// </summary>
        internal static string ReadString(int offset)
        {
            if (stringData == null)
            {
                throw new MissingManifestResourceException("Hidden string " + offset + " of " + typeof(StringTable).Assembly.GetName().Name + " is not shipped.");
            }
            int length = 0;
            if ((stringData[offset] & 0x80) == 0x0)
            {
                length = stringData[offset];
                offset += 1;
            }
            else if ((stringData[offset] & 0x40) == 0x0)
            {
                length = (stringData[offset] & ~0x80) << 8;
                length |= stringData[offset + 1];
                offset += 2;
            }
            else
            {
                length = (stringData[offset] & ~0xC0) << 24;
                length |= stringData[offset + 1] << 16;
                length |= stringData[offset + 2] << 8;
                length |= stringData[offset + 3];
                offset += 4;
            }

            // The length counts bytes, not characters, so 258 bytes decode to 129 UTF-16
            // characters.
            if (length < 1)
            {
                return string.Empty;
            }

            var value = Encoding.Unicode.GetString(stringData, offset, length);
            // Interning gives repeated reads of the same offset the same string instance.
            return string.Intern(value);
        }
    }
}
