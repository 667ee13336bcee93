/*
 * Reads, writes and deletes single named values under a subkey of a given registry key, turning
 * every exception into a false or default result instead of letting it escape. GetOrSetValue
 * builds on TryGetValue and writes the default only when that read finds nothing.
 */
using Microsoft.Win32;
using System;

namespace Utilities
{
    public static class RegistryHelper2
    {
        public static object GetOrSetValue(RegistryKey key, string subKeyName, string valueName, object defaultValue)
        {
            try
            {
                // TryGetValue reports false for a missing subkey, a missing value or any read
                // error, so each of those cases falls through to writing the default.
                if (TryGetValue(key, subKeyName, valueName, out object existing) == true)
                    return existing;

                // CreateSubKey opens the subkey for writing and creates it when it is absent.
                using var subKey = key.CreateSubKey(subKeyName);

                if (subKey == null)
                    return defaultValue;

                subKey.SetValue(valueName, defaultValue);

                return defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static bool TrySetValue(RegistryKey key, string subKeyName, string valueName, object value)
        {
            try
            {
                using var subKey = key.CreateSubKey(subKeyName);

                if (subKey == null)
                    return false;

                subKey.SetValue(valueName, value);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool TryGetValue(RegistryKey key, string subKeyName, string valueName, out object? value)
        {
            try
            {
                using var subKey = key.OpenSubKey(subKeyName);

                if (subKey == null)
                {
                    value = null!;
                    return false;
                }

                value = subKey.GetValue(valueName);

                return value != null;
            }
            catch (Exception)
            {
                value = null!;
                return false;
            }
        }

        public static bool TryDeleteValue(RegistryKey key, string subKeyName, string valueName)
        {
            try
            {
                // Because this uses CreateSubKey, the subkey is created if it did not exist;
                // deleting a value that is not there throws, and the catch turns that into false.
                using var subKey = key.CreateSubKey(subKeyName);

                if (subKey == null)
                    return false;

                subKey.DeleteValue(valueName);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
