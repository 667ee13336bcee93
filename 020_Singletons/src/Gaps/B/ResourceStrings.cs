using System.Resources;

namespace Singletons
{
    /// <summary>
    /// Reader of this assembly's hidden strings, in the scheme of IXLAVO.Util's Annotations.Strings.
    /// The strings live in the obfuscator's encrypted resource, which is not shipped and is not
    /// decoded here, so every read stops with MissingManifestResourceException naming the number.
    /// The callers reach the one table under three names.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string FromMilliseconds(int n)
        {
            throw new MissingManifestResourceException("Hidden string " + n + " of " + typeof(ResourceStrings).Assembly.GetName().Name + " is not shipped.");
        }

        internal static string Get(int n) => FromMilliseconds(n);

        internal static string GetResource(int n) => FromMilliseconds(n);
    }

    /// <summary>
    /// The integration engine's (030) name for the same table of hidden strings.
    /// </summary>
    internal static class StringTable
    {
        internal static string ReadString(int n) => ResourceStrings.FromMilliseconds(n);
    }
}
