namespace Core
{
    /// <summary>
    /// Hidden-string reader of Resources2: the project's one reader, Annotations.Strings (linked in
    /// from 010).
    /// </summary>
    internal class LocalizedStrings : Annotations.Strings
    {
        internal static string GetString(int n) => Get(n);
    }
}
