/*
 * Starts the client executable as a log viewer, passing a login argument, a session value and the
 * log-viewer session type. Launch failures show a warning message box instead of throwing.
 */
using IXLAVO.Integriti.Client;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace IXLAVO.Integriti.Client
{
    public static class Util
    {
        public static void LaunchLogViewer()
        {
            var executablePath = IRConstants.EXE_CLIENT;
            var executableDir = AppDomainConstants.BaseDirectory;

            var debugPath = Path.Combine(executableDir, IRConstants.PROJECT_CLIENT, executablePath);
            var path = debugPath;

            // Prefers the copy in the project subfolder. Otherwise it falls back to the base
            // directory, which is not checked, so a missing file fails in Process.Start below.
            if (!File.Exists(path))
                path = Path.Combine(executableDir, executablePath);

            try
            {
                // Uses the first IPv6 address as the session value. If there are none,
                // FirstOrDefault yields the default value.
                var sessionID = Network.GetIPv6Addresses().FirstOrDefault();

                Process.Start(path, $"{IRConstants.CLIENT_LOGIN_ARGUMENT} {sessionID} {ClientStrings.LogViewerSessionType}");
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(@"Failed to start Log Viewer.

{0}", ex.Message),
                    ClientStrings.MessageBoxCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
