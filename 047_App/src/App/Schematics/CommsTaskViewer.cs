/*
 * Shows the comms tasks belonging to the controller of the assigned ModuleCache and lets the user
 * start, stop or restart the selected ones. Assigning ModuleCache calls HandleNewCache, which
 * loads the list filtered on that controller and then hides several columns. Each button builds a
 * CommsTaskAction and passes it to HandleControllerAction, which invokes it once per selected row.
 * CacheBindingSource and Query are only stored here.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class CommsTaskViewer : XtraUserControl, IModuleEditor
    {
        private ModuleComponentCache fModuleCache;
        private BindingSource fCacheBindingSource;

        private IModuleDashboardQuery fQuery;

        public CommsTaskViewer()
        {
            InitializeComponent();
        }

        public ModuleComponentCache ModuleCache
        {
            get { return fModuleCache; }
            // Every assignment reloads the list, even if the same cache is assigned again.
            set
            {
                fModuleCache = value;
                HandleNewCache();
            }
        }

        public BindingSource CacheBindingSource
        {
            get { return fCacheBindingSource; }
            set { fCacheBindingSource = value; }
        }

        public IModuleDashboardQuery Query
        {
            get { return fQuery; }
            set { fQuery = value; }
        }

        private void HandleNewCache()
        {
            // A null cache returns early, so whatever list was loaded before stays visible.
            if (ModuleCache == null)
                return;
            var filter = IXLAVO.ORM.Filter.Equal("Controller", ModuleCache.Controller);

            ctlDashboardList1.LoadType(new App.Grid.ListQuery(typeof(CommsTask), filter));

            // The columns exist only after LoadType has built them, so this loop must come after
            // it; matched columns are hidden, and all other columns keep their visibility.
            foreach (DevExpress.XtraGrid.Columns.GridColumn col in ctlDashboardList1.xColumnView1.Columns)
            {
                if (col.FieldName.Equals("Controller.Name"))
                {
                    col.Visible = false;
                    continue;
                }

                if (col.FieldName.Equals("Site.Name"))
                {
                    col.Visible = false;
                    continue;
                }

                if (col.FieldName.Equals("ModifiedDate"))
                {
                    col.Visible = false;
                    continue;
                }

                if (col.FieldName.Equals("ModifiedBy.Name"))
                {
                    col.Visible = false;
                    continue;
                }

                if (col.FieldName.Equals("Notes"))
                {
                    col.Visible = false;
                    continue;
                }
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // If the focused row is not an Entity, or no row is focused, this is null and is
            // passed on unchanged.
            var selected = ctlDashboardList1.xColumnView1.GetFocusedRow() as IXLAVO.Integriti.DbObjects.Entity;
            ClientMetadataHolder.Instance.ShowObject(selected);
        }

        private void btnStartCommsTask_Click(object sender, EventArgs e)
        {
            var action = new CommsTaskAction();
            action.OnAssert = ActionPredicate.TurnOn;

            HandleControllerAction(action, ActionEdgeType.Assert);
        }

        private void btnStopCommsTask_Click(object sender, EventArgs e)
        {
            var action = new CommsTaskAction();
            action.OnAssert = ActionPredicate.TurnOff;

            HandleControllerAction(action, ActionEdgeType.Assert);
        }

        private void btnRestartCommsTask_Click(object sender, EventArgs e)
        {
            var action = new CommsTaskAction();
            // Restart sends the same TurnOn predicate as Start; only CTType set to Restart tells
            // them apart.
            action.OnAssert = ActionPredicate.TurnOn;
            action.CTType = CommsTaskActionType.Restart;

            HandleControllerAction(action, ActionEdgeType.Assert);
        }

        private void HandleControllerAction(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge)
        {
            // One action instance is shared by the whole loop: SetAffectedObject replaces the
            // target before each InvokeAction, so two selected tasks give two invocations. With
            // nothing selected, no action is sent.
            foreach (Entity entity in ctlDashboardList1.GetSelectedEntities<Entity>())
            {
                action.SetAffectedObject(entity);
                ClientContext.ClientSession.Services.ControlContext.InvokeAction(action, edge);
            }
        }
    }
}
