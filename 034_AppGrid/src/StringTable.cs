namespace App.Grid
{
    /// <summary>
    /// Hidden-string reader of the grid sources: the project's one reader, Annotations.Strings (linked
    /// in from 010).
    /// </summary>
    internal class StringTable : Annotations.Strings
    {
        internal static string GetString(int n) => Get(n);
    }
}
