using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Ribbon;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// The operator client's main window (ClientApplicationType.ClientApplication): the ribbon, the
    /// dock manager and the tabbed document view that the panel factory (DockPanelFactory) attaches to,
    /// and the alert count buttons that the alert status flasher updates.
    /// </summary>
    public partial class FormMain : RibbonForm
    {
        readonly RibbonControl ribbon = new RibbonControl();
        readonly DockManager dockManager;
        readonly DocumentManager documentManager = new DocumentManager();
        readonly TabbedView tabbedView = new TabbedView();
        readonly BarButtonItem unclaimedAlertsButton = new BarButtonItem();
        readonly BarButtonItem claimedAlertsButton = new BarButtonItem();

        public FormMain()
        {
            Text = TS.Translate("Integriti");
            WindowState = FormWindowState.Maximized;
            Ribbon = ribbon;
            Controls.Add(ribbon);
            dockManager = new DockManager(this);
            documentManager.ContainerControl = this;
            documentManager.View = tabbedView;
            AttachShell();
        }

        /// <summary>Creates the panel factory, the client control receiver and the alert flasher
        /// and opens the start panels (FormMain.Shell.cs).</summary>
        partial void AttachShell();
    }
}
