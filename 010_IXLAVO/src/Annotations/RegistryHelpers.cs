using System;
using System.ComponentModel;
using System.Security.Cryptography;
using IXLAVO.Util;
using Microsoft.Win32;

namespace Annotations;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("DO NOT USE", true)]
public static class RegistryHelpers
{
    /// <summary>
    /// Forwards to GetValueSetDefault, which has a different name from this method.
    /// </summary>
    public static object GetValueOrSetDefault(RegistryKey rootKey, string subKey,
        string valueName, object defaultValue)
    {
        return RegistryHelper.GetValueSetDefault(rootKey, subKey, valueName, defaultValue);
    }

    public static bool SetRegistryValue(RegistryKey rootKey, string subKey,
        string valueName, object value)
    {
        return RegistryHelper.SetValue(rootKey, subKey, valueName, value);
    }

    public static bool TryGetRegistryValue(RegistryKey rootKey, string subKey,
        string valueName, out object value)
    {
        return RegistryHelper.TryGetValue(rootKey, subKey, valueName, out value);
    }

    public static bool DeleteRegistryValue(RegistryKey rootKey, string subKey,
        string valueName)
    {
        return RegistryHelper.DeleteValue(rootKey, subKey, valueName);
    }
}
