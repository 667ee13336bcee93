using System.Diagnostics;
using System.Reflection;

namespace ExacqPlugin
{
    /// <summary>The program the plug-in runs in, as its name and logs show it: name/version.</summary>
    internal static class ApplicationInfo
    {
        internal static string ApplicationUserAgent()
        {
            var name = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
            return name.Name + "/" + name.Version;
        }
    }
}
