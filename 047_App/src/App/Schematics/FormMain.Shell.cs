using System;
using DevExpress.XtraBars.Docking;

namespace App.Schematics
{
    public partial class FormMain
    {
        /// <summary>The panel factory (DockPanelFactory), attached to this window's managers.</summary>
        class PanelFactory : DockPanelFactory
        {
            public PanelFactory(FormMain form)
            {
                Attach(form.dockManager, form.tabbedView, form, form.ribbon);
            }
        }

        ClientControlReceiver clientControlReceiver;
        AlertStatusFlasher alertStatusFlasher;

        partial void AttachShell()
        {
            var factory = new PanelFactory(this);
            ClientMetadataHolder.Initialize(factory);
            clientControlReceiver = new ClientControlReceiver(factory, this);
            alertStatusFlasher = new AlertStatusFlasher(unclaimedAlertsButton, claimedAlertsButton);
            alertStatusFlasher.AttachQuery(ClientContext.ClientSession.Services.AlertServices.CreateAlertChangedQuery());
            factory.CreateNavigationPanel(false);
            factory.CreateReviewPanel(false, null);
            factory.OpenAlertViewPanel(null, true, false);
        }

        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            alertStatusFlasher?.Shutdown();
            clientControlReceiver?.Dispose();
            base.OnFormClosed(e);
        }
    }
}
