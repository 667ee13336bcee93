using System.Resources;

namespace ExacqPlugin
{
    /// <summary>
    /// The viewer's hidden strings, by number. Their table is not in the source: each read stops
    /// with MissingManifestResourceException naming the number, as the other hidden-string readers do.
    /// </summary>
    internal static class LanguageHelper
    {
        internal static string GetString(LanguageID id) =>
            throw new MissingManifestResourceException("Hidden string " + (int)id + " of " + typeof(LanguageHelper).Assembly.GetName().Name + " is not shipped.");
    }

    internal enum LanguageID
    {
        ID_1101 = 1101,
        ID_1206 = 1206,
        ID_1225 = 1225,
        ID_1282 = 1282,
        ID_1405 = 1405,
    }
}
