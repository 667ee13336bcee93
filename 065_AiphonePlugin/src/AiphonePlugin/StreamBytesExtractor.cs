/*
 * Reads fixed-width text fields out of station messages, strips NUL padding and converts numeric
 * fields to integers.
 */
using System;

namespace AiphonePlugin
{
    public class StreamBytesExtractor
    {
        public StreamBytesExtractor()
        {
        }

        // ========== HELPERS ==========
        public static string SafeSubstring(string s, int startIndex, int length)
        {
            // A field that would run past the end of the string gives an empty string instead of
            // an exception; for s = "12\0\0", start 0 and length 4, the result is "12".
            if (string.IsNullOrEmpty(s) || s.Length < startIndex + length)
            {
                return "";
            }

            return s.Substring(startIndex, length).Replace(AiMessage.StringNull, "");
        }

        public static int ExtractInt(string s, int startIndex, int length)
        {
            // An empty, fully padded or non-numeric field gives -1, which cannot be told apart
            // from a field that holds -1.
            if (int.TryParse(SafeSubstring(s, startIndex, length), out int output))
            {
                return output;
            }
            else
            {
                return -1;
            }
        }



    }



    /// <summary>
    /// Marks in the station's messages.
    /// </summary>
    public static class AiMessage
    {
        /// <summary>The padding character of a message's text fields.</summary>
        public const string StringNull = "\0";
    }
}
