using System.Resources;

namespace Scheduling
{
    /// <summary>
    /// Reader of this assembly's hidden strings, in the scheme of IXLAVO.Util's Annotations.Strings.
    /// The strings live in the obfuscator's encrypted resource, which is not shipped and is not
    /// decoded here, so every read stops with MissingManifestResourceException naming the number.
    /// </summary>
    internal class StringResourceReader
    {
        protected StringResourceReader()
        {
        }

        internal static string ReadString(int n)
        {
            throw new MissingManifestResourceException("Hidden string " + n + " of " + typeof(StringResourceReader).Assembly.GetName().Name + " is not shipped.");
        }
    }
}

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Hidden-string reader of the action files: the assembly's one reader, Scheduling.StringResourceReader.
    /// </summary>
    internal class StringResourceReader : Scheduling.StringResourceReader
    {
    }
}
