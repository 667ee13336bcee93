/*
 * Shows the navigation tree in a managed dock panel. The tree is created and activated in
 * CreatePanel, which also hides the close button. When the panel closes, OnPanelClosed deactivates
 * and disposes the tree, disposes the panel and raises Closed.
 */
using DevExpress.XtraBars.Docking;
using System.Windows.Forms;
using IXLAVO.Util;
using System.Xml.Serialization;
using IXLAVO.Logging;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class NavigationDockPanel : ManagedDockPanel
    {
        public NavigationDockPanel() : base()
        {

        }
        protected override object Icon => ImageResources.DBEdit_NavigationTree;

        [XmlIgnore]
        public NavigationTreeControl NavigationTree { get; private set; }

        public override void CreatePanel()
        {
            base.CreatePanel();

            NavigationTree = new NavigationTreeControl();
            NavigationTree.Dock = DockStyle.Fill;
            NavigationTree.Activate();
            ParentControl.Controls.Add(NavigationTree);

            UpdatePanelTextAndHeader(TS.Translate("Navigation Tree"));

            // Hides the close button whatever Locked is, overriding the setting made in the base
            // CreatePanel.
            Panel.Options.ShowCloseButton = false;
        }

        protected override void OnPanelClosed()
        {
            base.OnPanelClosed();
            // The tree is deactivated before it is disposed, matching the Activate call in
            // CreatePanel.
            NavigationTree.Deactivate();
            NavigationTree.Dispose();
            DisposePanel();
            RaiseClosed();
        }
    }
}
