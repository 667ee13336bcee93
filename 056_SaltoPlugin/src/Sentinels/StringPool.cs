namespace Sentinels
{
    /// <summary>
    /// Hidden-string reader of the importer files: the project's one reader, Annotations.Strings (linked in from 010).
    /// </summary>
    internal class StringPool : Annotations.Strings
    {
        internal static string ReadPooledString(int n) => Get(n);
    }
}
