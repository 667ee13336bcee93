/*
 * Turns a Font into text marked with a "font:" prefix and back, using the framework's Font type
 * converter with invariant culture for prefixed text so the string reads the same on any machine.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace IXLAVO.Util
{
    public static class FontXmlConverter
    {
        private static readonly string Head = @"font:";

        public static string ConvertToString(Font font)
        {
            try
            {
                if (font != null)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof(Font));
                    return Head + converter.ConvertToString(null, CultureInfo.InvariantCulture, font);
                }
            }
            catch { }
            return null;
        }

        public static Font ConvertToFont(string fontString)
        {
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(Font));
                if (fontString.StartsWith(Head))
                    return (Font)converter.ConvertFromString(null, CultureInfo.InvariantCulture, fontString.Substring(Head.Length));
                // Text without the prefix is parsed with the converter's default culture. Any
                // failure, including a null string, ends in the catch and returns null.
                return (Font)converter.ConvertFromString(fontString);
            }
            catch { }
            return null;
        }
    }
}
