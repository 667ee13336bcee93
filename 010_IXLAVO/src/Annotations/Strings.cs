using System.Resources;

namespace Annotations
{
    /// <summary>
    /// Reader of this assembly's hidden strings; ErrorMessages.Resolve (Utilities) and
    /// StringLookup.Strings.Get (IXLAVO.Util) read through it. The strings live in the
    /// obfuscator's encrypted resource, which is not shipped and is not decoded here, so every
    /// read stops with MissingManifestResourceException naming the string's number.
    /// </summary>
    internal class Strings
    {
        protected Strings()
        {
        }

        internal static string Get(int n)
        {
            throw new MissingManifestResourceException("Hidden string " + n + " of " + typeof(Strings).Assembly.GetName().Name + " is not shipped.");
        }

        internal static string Lookup(int n) => Get(n);

        internal static string ca7f3216086fd53adf449d2210b6e94f5(int n) => Get(n);
    }
}

namespace Utilities
{
    /// <summary>
    /// Hidden-string reader of the Utilities files: the assembly's one reader, Annotations.Strings.
    /// </summary>
    internal static class ErrorMessages
    {
        internal static string Resolve(int n) => Annotations.Strings.Get(n);
    }
}

namespace IXLAVO.Util.CompactSerializer
{
    /// <summary>
    /// Hidden-string reader of the serializer files: the assembly's one reader, Annotations.Strings.
    /// </summary>
    internal class StringTable : Annotations.Strings
    {
    }
}

namespace IXLAVO.Util
{
    /// <summary>
    /// Hidden-string reader of the IXLAVO.Util files: the assembly's one reader, Annotations.Strings.
    /// </summary>
    internal static class StringLookup
    {
        internal class Strings : Annotations.Strings
        {
        }
    }
}
