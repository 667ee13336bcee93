namespace A
{
    /// <summary>
    /// Hidden-string reader of AntiDebug: this assembly's one reader, ResourceProtection.StringTable.
    /// </summary>
    internal static class c5a7887dec5dd2c6e7d9ea0c3d80e8d4e
    {
        internal static string ca7f3216086fd53adf449d2210b6e94f5(int n) => ResourceProtection.StringTable.GetString(n);
    }
}
