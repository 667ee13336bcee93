using System.Resources;

namespace App.Grid
{
    /// <summary>
    /// Reader of this assembly's hidden strings, in the scheme of IXLAVO.Util's Annotations.Strings.
    /// The strings live in the obfuscator's encrypted resource, which is not shipped and is not
    /// decoded here, so every read stops with MissingManifestResourceException naming the number.
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString(int n)
        {
            throw new MissingManifestResourceException("Hidden string " + n + " of " + typeof(StringTable).Assembly.GetName().Name + " is not shipped.");
        }
    }
}
