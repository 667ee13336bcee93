using System;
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
            Application.Run(ViewerServer.Instance);
        }
    }
}
