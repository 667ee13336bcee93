using IXLAVO.ORM.Driver;
using IXLAVO.Util;

namespace App.Maintenance
{
    /// <summary>
    /// Where the tool keeps its settings and what it starts from when there are none.
    /// </summary>
    internal static class DefaultNames
    {
        /// <summary>The product's HKLM key (IRDefaults.REG_SUBKEY_BASE).</summary>
        public static string RegistryKeyPath => IRDefaults.REG_SUBKEY_BASE;

        /// <summary>The same key as a 32-bit process sees it from a 64-bit one.</summary>
        public static string RegistryKeyPathWow64 => IRDefaults.REG_SUBKEY_BASE.Replace(@"SOFTWARE\", @"SOFTWARE\WOW6432Node\");

        /// <summary>The database provider used until one is saved.</summary>
        public const string DefaultServer = DriverConfiguration.POSTGRESQL_str;

        /// <summary>The connection string used until one is saved: the product database on this machine.</summary>
        public static string DefaultServerPath => "Host=127.0.0.1;Port=5432;Username=postgres;Database=integriti";
    }

    internal static class StartupSettings
    {
        /// <summary>
        /// Loads the translation language saved for this machine, as the client does at start, so
        /// every form after this is shown translated.
        /// </summary>
        public static void InitStartUp()
        {
            TS.LoadDefaultTranslationLanguageFromRegistry();
        }
    }

    internal static class ComponentInitializer
    {
        /// <summary>
        /// Called with a form while it builds its controls and with null once the tool is done;
        /// the callers do not show what it sets up, so it sets up nothing.
        /// </summary>
        public static void Initialize(System.Windows.Forms.Control control)
        {
        }
    }
}
