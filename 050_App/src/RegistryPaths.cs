using Microsoft.Win32;

namespace App
{
    /// <summary>
    /// Registry key of the saved exclude filters, below HKEY_LOCAL_MACHINE.
    /// </summary>
    internal static class RegistryPaths
    {
        internal const string cKeyFilters = @"SOFTWARE\ProtocolDumpViewer\Filters";
    }

    /// <summary>
    /// Reads and writes one value of a sub-key of a root key.
    /// </summary>
    internal static class RegistryKeyExtensions
    {
        /// <summary>
        /// False, leaving value as it was, when the sub-key or the value does not exist.
        /// </summary>
        internal static bool GetValue(this RegistryKey root, string subKey, string name, ref object value)
        {
            using (RegistryKey key = root.OpenSubKey(subKey))
            {
                object found = key?.GetValue(name);
                if (found == null)
                    return false;
                value = found;
                return true;
            }
        }

        internal static void SetValue(this RegistryKey root, string subKey, string name, object value)
        {
            using (RegistryKey key = root.CreateSubKey(subKey))
                key.SetValue(name, value);
        }
    }
}
