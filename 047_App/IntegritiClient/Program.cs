using System;
using System.Windows.Forms;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using Singletons;

namespace IntegritiClient
{
    /// <summary>
    /// The operator client (ClientApplicationType.ClientApplication): logs in through the client
    /// session, keeps the server heartbeat and the inactivity timeout running and shows the main form.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ClientSession.SetCurrent(new ClientSession(ClientApplicationType.ClientApplication));
            // A workstation: the locally flagged programs of its actions run here, not on the server.
            IXLAVO.Integriti.Scheduler.Actions.Application.CurrentApplication = new IXLAVO.Integriti.Scheduler.Actions.Application();
            // A null connection means the login was cancelled or failed: no main form.
            if (ClientSession.Current.ConnectFromCommandLine() == null)
                return;

            using (var heartbeat = new ServerHeartbeat())
            using (var inactivity = new InactivityTimeoutManager())
            {
                heartbeat.StartHeartbeat();
                inactivity.StartTimer();
                Application.Run(new FormMain());
            }

            ClientSession.Current.Disconnect();
            Log.Shutdown();
        }
    }
}
