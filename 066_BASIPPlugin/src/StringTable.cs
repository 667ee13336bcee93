namespace BASIPPlugin
{
    /// <summary>
    /// Hidden-string reader of the plug-in's sources: the project's one reader, Annotations.Strings
    /// (linked in from 010).
    /// </summary>
    internal class StringTable : Annotations.Strings
    {
        internal static string ReadString(int n) => Get(n);
    }
}
