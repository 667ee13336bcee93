using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.ViewerCommon;

namespace IXLAVO.Integriti.Integration.Viewer
{
    /// <summary>
    /// The viewer process the client starts as "&lt;client pid&gt; &quot;&lt;pipe name&gt;&quot;".
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            ViewerServer.Initialize(args[1]);

            // The viewer lives only as long as the client that started it.
            // Mono does not wait on a process it did not start, so the client is looked up once a
            // second; GetProcessById throws once it is gone.
            var clientId = int.Parse(args[0]);
            new Thread(() =>
            {
                try { while (true) { Process.GetProcessById(clientId).Dispose(); Thread.Sleep(1000); } }
                catch (ArgumentException) { Environment.Exit(0); }
            }) { IsBackground = true }.Start();

            Application.Run(ViewerServer.Instance);
        }
    }
}
