namespace Singletons
{
    /// <summary>
    /// Log texts of the server's lazily loaded definitions and scripts (format strings, named by
    /// their callers).
    /// </summary>
    internal static partial class LocalizableStrings
    {
        public const string STR_LAZY_LOAD_CustomFieldAdded = "Custom field definition added: {0}";
    }
}
