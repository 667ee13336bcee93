namespace Holders
{
    /// <summary>
    /// Hidden-string reader of this assembly: the project's one reader, Annotations.Strings (linked
    /// in from 010).
    /// </summary>
    internal class StringResources : Annotations.Strings
    {
        internal static string GetString(int n) => Get(n);
    }
}
