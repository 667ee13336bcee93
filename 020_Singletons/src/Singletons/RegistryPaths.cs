namespace Singletons
{
    /// <summary>
    /// The server's keys below HKEY_LOCAL_MACHINE. The Integriti base key is the one the client
    /// parts use (047 RegistryKeys.IntegritiPath, 011 ClientSettings.ClientSettingsPath); the
    /// sub-keys are named after the members that read them.
    /// </summary>
    internal static class RegistryPaths
    {
        internal const string IntegritiBasePath = @"Software\DorteVio\Integriti";
        internal const string SkycommandBasePath = @"Software\DorteVio\Skycommand";
        internal const string ServerKey = IntegritiBasePath + @"\Server";
        internal const string ServerKeyPath = ServerKey;
        internal const string SettingsKey = IntegritiBasePath + @"\Settings";
        internal const string ServiceParameters = ServerKey + @"\Parameters";
        internal const string ReviewParameters = ServerKey + @"\Review";
        internal const string DeveloperParameters = ServerKey + @"\Developer";
        internal const string SkyWebForwardingKey = ServerKey + @"\SkyWebForwarding";

        /// <summary>The value named in the sub-key of root, or defaultValue when the key or the value is missing.</summary>
        internal static object GetValue(this Microsoft.Win32.RegistryKey root, string subKey, string name, object defaultValue)
        {
            using (Microsoft.Win32.RegistryKey key = root.OpenSubKey(subKey))
            {
                return key == null ? defaultValue : key.GetValue(name, defaultValue);
            }
        }
    }
}
