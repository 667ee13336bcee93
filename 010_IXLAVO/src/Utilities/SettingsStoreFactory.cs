/*
 * Chooses the text store for the running OS: the registry store on Windows, and otherwise the
 * logging-only store after a trace line.
 */
using System.Runtime.InteropServices;
namespace Utilities
{
    static class SettingsStoreFactory
    {


        public static ITextBuffer Create()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return new RegistrySettingsStore();


            System.Diagnostics.Trace.WriteLine("Unknown platform: " + RuntimeInformation.OSDescription + ". Using dummy implementations.");
            return new NullSettingsStore();
        }
    }
}
