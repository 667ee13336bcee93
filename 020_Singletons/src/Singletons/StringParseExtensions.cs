namespace Singletons
{
    /// <summary>
    /// Number parsing the audit sync reads from changeset attributes (AuditSyncService).
    /// </summary>
    internal static class StringParseExtensions
    {
        internal static bool TryToInt32(this string text, out int value)
        {
            return int.TryParse(text, out value);
        }
    }
}
