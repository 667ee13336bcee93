using System;
using System.Runtime.InteropServices;

namespace Emulator
{
    /// <summary>
    /// Process display settings of the emulator's windows.
    /// </summary>
    internal static class DpiAwareness
    {
        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        /// <summary>
        /// Marks the process DPI aware, so Windows does not scale its forms; the call exists only on Windows.
        /// </summary>
        internal static void SetProcessDpiAwareness()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetProcessDPIAware();
        }
    }
}
