/*
 * Loads a byte table once from an embedded resource and reads length-prefixed UTF-16 strings out
 * of it by offset. The static constructor turns a Base64 UTF-8 string into the resource name,
 * opens that manifest stream and passes it to PayloadDecoder.DecodeWithFallback to fill
 * PackedData. ReadPackedString then returns interned text.
 */
namespace App
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    internal sealed class PackedStringTable
    {
        internal static readonly byte[] PackedData;
        internal readonly int Tag;

        static PackedStringTable()
        {
            if (PackedData == null)
            {
                string name = "UHJvdG9jb2xEdW1wVmlld2VyJA==";
                byte[] nameBytes = Convert.FromBase64String(name);
                name = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                PackedData = Networking.PayloadDecoder.DecodeWithFallback(0x61L, stream);
            }
        }

        internal static string ReadPackedString(int offset)
        {
            int byteCount = 0;
            // The top bits choose the prefix size: 0 gives one byte (0–127), 10 gives two bytes,
            // and 11 gives four bytes with those flag bits masked off; bytes 0x81 0x02 give
            // (0x01<<8)|0x02 = 258 bytes, or 129 characters.
            if ((PackedData[offset] & 0x80) == 0)
            {
                byteCount = PackedData[offset];
                offset++;
            }
            else if ((PackedData[offset] & 0x40) == 0)
            {
                byteCount = (PackedData[offset] & -129) << 8;
                byteCount |= PackedData[offset + 1];
                offset += 2;
            }
            else
            {
                byteCount = (PackedData[offset] & -193) << 0x18;
                byteCount |= PackedData[offset + 1] << 0x10;
                byteCount |= PackedData[offset + 2] << 8;
                byteCount |= PackedData[offset + 3];
                offset += 4;
            }
            // A zero length returns an empty string without reading any text bytes.
            if (byteCount < 1)
            {
                return string.Empty;
            }
            string result = Encoding.Unicode.GetString(PackedData, offset, byteCount);
            return string.Intern(result);
        }

        public PackedStringTable()
        {
        }
    }
}
