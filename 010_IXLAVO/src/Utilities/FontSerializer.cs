/*
 * Converts a Font to and from text through the Font type converter, tagging output with a prefix
 * to mark invariant culture; any conversion failure returns null instead of throwing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Utilities;

public static class FontSerializer
{
    private static readonly string Prefix = "IRE^=";

    public static string FontToString(Font font)
    {
        try
        {
            if (font != null)
            {
                var converter = TypeDescriptor.GetConverter(typeof(Font));
                // The prefix records that the rest was written with invariant culture, which
                // FontFromString checks for.
                return Prefix + converter.ConvertToString(null, CultureInfo.InvariantCulture, font)!;
            }
            return null;
        }
        catch
        {
        }
        return null;
    }

    public static Font? FontFromString(string text)
    {
        try
        {
            var converter = TypeDescriptor.GetConverter(typeof(Font));
            if (text.StartsWith(Prefix))
            {
                return (Font)converter.ConvertFromString(null, CultureInfo.InvariantCulture, text.Substring(Prefix.Length))!;
            }
            // Text without the prefix is parsed without an explicit culture.
            return (Font)converter.ConvertFromString(text)!;
        }
        catch
        {
        }
        return null;
    }
}
