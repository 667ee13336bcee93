namespace App.Schematics
{
    /// <summary>Registry key paths of the client's settings (under HKCU or HKLM, as each caller picks).</summary>
    public static class RegistryKeys
    {
        public const string IntegritiPath = @"Software\DorteVio\Integriti";
        public const string SoftwareKey = IntegritiPath;
        public const string AppRegistryKey = IntegritiPath;
        public const string RegistryKeyPath = IntegritiPath;
        public const string mc_RegistryKeyPath = RegistryKeyPath;
        public const string SAVED_TAB_PAGE_NAME_SUBKEY_PATH = IntegritiPath;
        public const string SettingsKey = IntegritiPath + @"\Settings";
        public const string IntegritiSettingsRegKeyLocal = SettingsKey;
        public const string HCSDKeys = IntegritiPath + @"\HCSD";
        /// <summary>Under SettingsKey (HKCU): any value but 0 makes the desktop programs paint through DirectX.</summary>
        public const string ForceDirectXPaint = "ForceDirectXPaint";
        /// <summary>Under SettingsKey (HKCU): any value but 0 gives the System Designer one Review button on Home for all review categories.</summary>
        public const string CombinedReview = "CombinedReview";
    }
}
