using System.Resources;

namespace App.Mqtt
{
    /// <summary>
    /// Reader of this assembly's hidden strings (ResourceStrings.GetString in the Common files).
    /// The strings live in the obfuscator's encrypted resource, which is not shipped and is not
    /// decoded here, so every read stops with MissingManifestResourceException naming the string's
    /// number.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string GetString(int n)
        {
            throw new MissingManifestResourceException("Hidden string " + n + " of " + typeof(ResourceStrings).Assembly.GetName().Name + " is not shipped.");
        }
    }
}
