namespace Singletons
{
    /// <summary>Formats REST API messages with the invariant culture (EntityController's not-found texts).</summary>
    internal static class StringHelper
    {
        internal static string FormatInvariant(string format, params object[] args) => string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
    }
}
