namespace Singletons
{
    /// <summary>
    /// The common layer's (020) names for this assembly's one table of hidden strings, read by
    /// StringTable (030_Singletons/src/StringTable.cs).
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string FromMilliseconds(int n) => StringTable.ReadString(n);

        internal static string Get(int n) => StringTable.ReadString(n);

        internal static string GetResource(int n) => StringTable.ReadString(n);
    }
}
