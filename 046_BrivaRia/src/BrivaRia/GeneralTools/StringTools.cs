using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace BrivaRia.GeneralTools
{
    /// <summary>
    /// A tag found in a template: its name (the text up to the separator) and where it opens.
    /// </summary>
    public class Tag
    {
        public string TagName { get; set; }
        public int StartIndex { get; set; }
    }

    public static class StringTools
    {
        // Letters and digits that cannot be mistaken for one another when typed (no 0/O, 1/I).
        private const string KeyboardEntryChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>
        /// The first tag opening at or after startIndex, or null when no complete tag is left.
        /// </summary>
        public static Tag GetNextTag(string text, string openTag, string closeTag, char separator, int startIndex)
        {
            int start = text.IndexOf(openTag, startIndex);
            if (start < 0)
                return null;
            int end = text.IndexOf(closeTag, start + openTag.Length);
            if (end < 0)
                return null;
            string name = text.Substring(start + openTag.Length, end - start - openTag.Length);
            int sep = name.IndexOf(separator);
            return new Tag { TagName = sep < 0 ? name : name.Substring(0, sep), StartIndex = start };
        }

        public static bool IsNumeric(string value)
        {
            return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _);
        }

        public static string GenerateRandomAsiiCode_ForKeyboardEntry(int length)
        {
            var bytes = new byte[length];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            var code = new StringBuilder(length);
            foreach (byte b in bytes)
                code.Append(KeyboardEntryChars[b % KeyboardEntryChars.Length]);
            return code.ToString();
        }
    }
}
