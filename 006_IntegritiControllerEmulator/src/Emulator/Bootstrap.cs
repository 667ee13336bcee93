using System;
using IXLAVO.Logging;

namespace Emulator
{
    /// <summary>
    /// Start-up set-up of the emulator process (Program.Main calls Install first).
    /// </summary>
    internal static class Bootstrap
    {
        /// <summary>
        /// Logs exceptions that end the process, from any thread.
        /// </summary>
        internal static void Install()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
                Log.WriteException(LogLevel.ERROR, e.ExceptionObject as Exception, "Unhandled exception");
        }
    }
}
