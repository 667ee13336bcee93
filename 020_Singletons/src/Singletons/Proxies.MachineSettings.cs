using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;

namespace Singletons
{
    // Call proxies of MachineSettings, each making one call.

    /// <summary>The registry key name MachineSettings records; the callers do not pin the call (taken: the machine name).</summary>
    internal static class Singleton013 { internal static string Invoke() => System.Environment.MachineName; }

    /// <summary>The executable's file name, looked up in ApplicationNames.</summary>
    internal static class InstanceHolder0376 { internal static string Invoke(Process process) => process.MainModule.ModuleName; }

    /// <summary>The process name, the application name when ApplicationNames knows none.</summary>
    internal static class ValueHolder95 { internal static string Invoke(Process process) => process.ProcessName; }

    /// <summary>A registry value, written with the default first when it is missing.</summary>
    internal static class InstanceHolder1135 { internal static object Invoke(RegistryKey root, string subKey, string name, object defaultValue) => IXLAVO.Util.RegistryHelper.GetValueSetDefault(root, subKey, name, defaultValue); }

    /// <summary>
    /// The application name of a known executable, or null. The callers name no executable, so
    /// none is known and MachineSettings uses the process name.
    /// </summary>
    internal static class ApplicationNames
    {
        private static readonly Dictionary<string, string> Names = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

        internal static string Lookup(string fileName)
        {
            string name;
            return fileName != null && Names.TryGetValue(fileName, out name) ? name : null;
        }
    }
}
