using System.Resources;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Reader of this assembly's hidden strings (as StringTable in 012 and 048). The strings live in the
    /// obfuscator's encrypted resource, which is not shipped and is not decoded here, so every read stops
    /// with MissingManifestResourceException naming the string's number.
    /// </summary>
    internal static class ProtectedStrings
    {
        internal static string Get(int n)
        {
            throw new MissingManifestResourceException("Hidden string " + n + " of " + typeof(ProtectedStrings).Assembly.GetName().Name + " is not shipped.");
        }
    }
}
