/*
 * Lists every Controller from the current session's data services in the tree on the left.
 * Whichever controller the user focuses is passed to the editor on the right. Loading runs on the
 * Load event.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.UI;
using System;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using IXLAVO.Integriti.Common;
using System.ComponentModel;
using System.Linq;

namespace Singletons
{
    public partial class ControllerBrowserView :  DevExpress.XtraEditors.XtraUserControl
    {
        public ControllerBrowserView()
        {
            InitializeComponent();
        }

        private void ControllerBrowserView_Load(object sender, EventArgs e)
        {
            // Skipped at design time so that no data call runs in the designer.
            if (this.DesignMode) return;
            controllersBindingSource.DataSource = new BindingList<Controller>(ClientSession.Current.DataServices.ListAll<Controller>().ToList());
        }

        private void treeListControllers_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            var modelObject = treeListControllers.GetDataRecordByNode(treeListControllers.FocusedNode) as Controller;
            // If the focused node has no Controller behind it, the editor keeps showing its
            // previous controller.
            if (modelObject == null) return;
            controllerEditor.Controller = modelObject;
        }
    }
}
