/*
 * Wraps registry access under a caller-supplied root key. Each call opens or creates the subkey,
 * performs one value operation and disposes the key. Every exception becomes a false, null or
 * default result, so no registry error reaches the caller. GetValueSetDefault combines TryGetValue
 * with a write to seed missing values.
 */
using Microsoft.Win32;
using System;
namespace IXLAVO.Util
{
    public static class RegistryHelper
    {
        /// <summary>
        /// Returns the stored value if one exists. Otherwise it writes defaultValue and returns it.
        /// The default is returned even when creating the key or writing fails.
        /// </summary>
        public static object GetValueSetDefault(RegistryKey rootKey, string subKey, string valueName, object defaultValue)
        {
            try
            {
                if (TryGetValue(rootKey, subKey, valueName, out var val))
                    return val!;
                using (var k = rootKey.CreateSubKey(subKey))
                {
                    if (k == null)
                    {
                        return defaultValue;
                    }

                    k.SetValue(valueName, defaultValue);
                    return defaultValue;
                }
            } catch (Exception)
            {
                return defaultValue;
            }
        }

        public static bool SetValue(RegistryKey rootKey, string subKey, string valueName, object value)
        {
            try
            {
                using (var k = rootKey.CreateSubKey(subKey))
                {
                    if (k == null) return false;
                    k.SetValue(valueName, value);
                    return true;
                }
            } catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// OpenSubKey never creates anything. A missing subkey or a missing value both give false
        /// with a null value.
        /// </summary>
        public static bool TryGetValue(RegistryKey rootKey, string subKey, string valueName, out object? value)
        {
            try
            {
                using (var k = rootKey.OpenSubKey(subKey))
                {
                    if (k == null)
                    {
                        value = null;
                        return false;
                    }

                    value = k.GetValue(valueName);
                    return value != null;
                }
            } catch (Exception)
            {
                value = null;
                return false;
            }
        }

        public static bool DeleteValue(RegistryKey rootKey, string subKey, string valueName)
        {
            try
            {
                // CreateSubKey creates the subkey if it is absent, even though the call only
                // deletes. Deleting a value name that does not exist throws, which is reported as
                // false.
                using (var k = rootKey.CreateSubKey(subKey))
                {
                    if (k == null) return false;
                    k.DeleteValue(valueName);
                    return true;
                }
            } catch (Exception)
            {
                return false;
            }
        }


    } // RegistryHelper
} // namespace
