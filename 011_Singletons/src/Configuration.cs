using Microsoft.Win32;
using System;

namespace Singletons
{
    /// <summary>
    /// Named settings of the client kept locally, under a key of the current user.
    /// </summary>
    internal class Configuration
    {
        internal const string LocalPath = RegistryKeys.ClientSettingsPath;

        private readonly string path;

        private Configuration(string path)
        {
            this.path = path;
        }

        internal static Configuration Load(string path) => new Configuration(path);

        internal T Get<T>(string name, T defaultValue)
        {
            return Utilities.RegistryHelper2.TryGetValue(Registry.CurrentUser, path, name, out object value)
                ? (T)Convert.ChangeType(value, typeof(T))
                : defaultValue;
        }
    }
}
