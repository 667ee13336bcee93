/*
 * Loads a block of bytes once from an embedded assembly resource and returns length-prefixed
 * UTF-16 strings from it by byte offset, interning each one. The static constructor fills the
 * shared stringData array before any GetString call reads it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using App.Networking;

namespace App.Metadata
{
    internal class StringTable
    {
        internal static readonly byte[] stringData;
        internal readonly int dataLength;

        static StringTable()
        {
            if (stringData == null)
            {
                var resourceName = "SVIuSW50ZWdyYXRpb24uSVJWaWRlb1BsdWdpbiQ=";
                var nameBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                // The resource stream and the constant 97 go to PayloadDecoder, and the bytes it
                // returns become the table that every lookup indexes.
                stringData = PayloadDecoder.DecodeWithFallback(97L, resourceStream);
            }
        }

        internal static string GetString(int offset)
        {
            int length;
            var lead = stringData[offset];

            // A lead byte of 0xxxxxxx is itself a length of 0-127. A lead of 10xxxxxx plus one
            // more byte gives a 14-bit length, so 0x81 0x02 is 258. A lead of 11xxxxxx plus three
            // more bytes gives a 30-bit length.
            if ((lead & 0x80) == 0)
            {
                length = lead;
                offset++;
            }
            else if ((lead & 0x40) == 0)
            {
                length = (lead & 0x7F) << 8;
                length |= stringData[offset + 1];
                offset += 2;
            }
            else
            {
                length = (lead & 0x3F) << 24;
                length |= stringData[offset + 1] << 16;
                length |= stringData[offset + 2] << 8;
                length |= stringData[offset + 3];
                offset += 4;
            }

            if (length < 1)
            {
                return string.Empty;
            }

            // The length counts bytes, so 258 bytes decode to 129 UTF-16 characters, starting just
            // past the prefix.
            var text = Encoding.Unicode.GetString(stringData, offset, length);
            return string.Intern(text);
        }
    }
}
