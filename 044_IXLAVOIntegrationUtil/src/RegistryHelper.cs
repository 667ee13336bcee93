/*
 * Wraps the shared registry helper so that every call targets a per-integration subkey under one
 * base path.
 */
using Microsoft.Win32;
using System.Linq;


namespace IXLAVO.Integration.Util
{
    public class RegistryHelper
    {
        /// <summary>
        /// Public, static and not readonly, so assigning it changes the path used by all three
        /// methods.
        /// </summary>
        public static string REG_INTEGRATIONS_SUBKEY_BASE = @"Software\Integriti Research\Infrastructures\";

        /// <summary>
        /// Retrieves the current value of the specified value name from 
        /// location <see cref="REG_INTEGRATIONS_SUBKEY_BASE+integrationName"/> of the current user registry.
        /// </summary>
        public static object GetValueSetDefault(string valueName, object defaultValue, string integrationName)
        {
            // Reads from the current user hive. The base path already ends in a backslash, so the
            // integration name is appended directly.
            return IXLAVO.Util.RegistryHelper.GetValueSetDefault(Registry.CurrentUser, string.Format(@"{0}{1}", REG_INTEGRATIONS_SUBKEY_BASE, integrationName), valueName, defaultValue);
        }

        public static bool SetValue(RegistryKey rootKey, string valueName, string integrationName, object value)
        {
            // The caller chooses the root hive, and the shared helper's success flag is returned
            // unchanged.
            return IXLAVO.Util.RegistryHelper.SetValue(rootKey, REG_INTEGRATIONS_SUBKEY_BASE + @"\" + integrationName, valueName, value);
        }

        public static bool TryGetValue(RegistryKey rootKey, string valueName, string integrationName, out object value)
        {
            return IXLAVO.Util.RegistryHelper.TryGetValue(rootKey, REG_INTEGRATIONS_SUBKEY_BASE + @"\" + integrationName, valueName, out value);
        }
    }
}
