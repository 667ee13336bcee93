namespace Singletons
{
    /// <summary>
    /// The 020 files read their hidden strings as ResourceStrings.FromMilliseconds/Get/GetResource(n);
    /// this assembly's reader of that scheme is StringTable.ReadString, so each name hands on to it.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string FromMilliseconds(int offset) => StringTable.ReadString(offset);
        internal static string Get(int offset) => StringTable.ReadString(offset);
        internal static string GetResource(int offset) => StringTable.ReadString(offset);
    }
}
