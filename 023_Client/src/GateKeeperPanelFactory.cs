using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Ribbon;
using App.Schematics;
using System.Windows.Forms;

namespace Client
{
    /// <summary>
    /// The panel factory of the GateKeeper main window, attached to its dock manager, tabbed view
    /// and ribbon (as FormMain.Shell does for the operator client).
    /// </summary>
    internal sealed class GateKeeperPanelFactory : DockPanelFactory
    {
        public GateKeeperPanelFactory(DockManager dockManager, TabbedView tabbedView, Form mainForm, RibbonControl ribbon)
        {
            Attach(dockManager, tabbedView, mainForm, ribbon);
        }
    }
}
