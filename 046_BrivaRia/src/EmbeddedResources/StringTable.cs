namespace EmbeddedResources
{
    /// <summary>
    /// Hidden-string reader of ProcessRunner: the project's one reader, Annotations.Strings (linked
    /// in from 010).
    /// </summary>
    internal class StringTable : Annotations.Strings
    {
        internal static string ReadString(int n) => Get(n);
    }
}
