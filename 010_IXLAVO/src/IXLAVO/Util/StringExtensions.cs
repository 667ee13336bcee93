/*
 * Adds spaces to a string by running three regex replacements with patterns from the string table.
 * The result is trimmed after each pass, and null is returned as null.
 */
using System.Text.RegularExpressions;

namespace IXLAVO.Util
{
    public static class StringExtensions
    {
        public static string CamelCaseAddSpaces(this string str)
        {
            if (str == null)
                return (string)null;
            return Regex.Replace(Regex.Replace(Regex.Replace(str, StringLookup.Strings.Get(14617), "").Trim(), StringLookup.Strings.Get(14622), StringLookup.Strings.Get(14651)).Trim(), StringLookup.Strings.Get(14662), StringLookup.Strings.Get(14651)).Trim();
        }
    }
}
