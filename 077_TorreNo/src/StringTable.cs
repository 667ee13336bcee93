namespace TorreNo
{
    /// <summary>
    /// Hidden-string reader of the plug-in's sources: the project's one reader, Annotations.Strings
    /// (linked in from 010).
    /// </summary>
    internal class StringTable : Annotations.Strings
    {
        internal static string LookupString(int n) => Get(n);
    }
}
