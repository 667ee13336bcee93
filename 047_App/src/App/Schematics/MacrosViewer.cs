/*
 * Lists the macros of the current module's controller in a dashboard grid and lets the user edit
 * the focused macro or start or stop every selected one. Assigning ModuleCache is what loads the
 * list: the setter reruns the query filtered on that cache's Controller and then hides several
 * columns. Start and Stop each build one MacroAction with an assert predicate and send it,
 * retargeted per row, to the client session's control context. CacheBindingSource and Query are
 * only stored here.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class MacrosViewer : DevExpress.XtraEditors.XtraUserControl, IModuleEditor
    {

        ModuleComponentCache _ModuleCache;
        BindingSource _CacheBindingSource;

        IModuleDashboardQuery _Query;

        public MacrosViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting this, even to the same instance, reloads the list. A null value leaves the
        /// previous query and column settings in place.
        /// </summary>
        public ModuleComponentCache ModuleCache
        {
            get { return _ModuleCache; }
            set 
            {
                _ModuleCache = value;
                OnModuleChanged();
                
            }
        }

        public BindingSource CacheBindingSource
        {
            get { return _CacheBindingSource; }
            set { _CacheBindingSource = value; }
        }

        public IModuleDashboardQuery Query
        {
            get { return _Query; }
            set { _Query = value; }
        }

        void OnModuleChanged()
        {
            if (ModuleCache == null)
                return;

            ctlDashboardList1.SetQuery(new App.Grid.ListQuery(typeof(Macro), Filter.Equal("Controller", ModuleCache.Controller)));

            // Hides five columns by exact field name. Any other column keeps whatever visibility
            // it already had.
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in ctlDashboardList1.View.Columns)
            {
                if (column.FieldName.Equals("Controller.Name"))
                {
                    column.Visible = false;
                }
                else if (column.FieldName.Equals("Site.Name"))
                {
                    column.Visible = false;
                }
                else if (column.FieldName.Equals("ModifiedDate"))
                {
                    column.Visible = false;
                }
                else if (column.FieldName.Equals("ModifiedBy.Name"))
                {
                    column.Visible = false;
                }
                else if (column.FieldName.Equals("Notes"))
                {
                    column.Visible = false;
                }
            }

        }

        void btnEdit_Click(object sender, EventArgs e)
        {
            // Uses the focused row only, not the multi-row selection. A focused row that is not an
            // Entity gives null here.
            Entity selectedEntity = ctlDashboardList1.View.GetFocusedRow() as Entity;
            ClientMetadataHolder.Instance.OpenEntityEditor(selectedEntity);
        }

        void btnStartMacro_Click(object sender, EventArgs e)
        {
            MacroAction action = new MacroAction();
            action.OnAssert = ActionPredicate.TurnOn;
            InvokeAction(action, ActionEdgeType.Assert);
        }

        void btnStopMacro_Click(object sender, EventArgs e)
        {
            MacroAction action = new MacroAction();
            action.OnAssert = ActionPredicate.TurnOff;
            InvokeAction(action, ActionEdgeType.Assert);
        }

        void InvokeAction(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edgeType)
        {
            // The one action instance is reused: its affected object is replaced before each
            // invoke, so each selected row gets its own call. An empty selection sends nothing.
            foreach (Entity selectedObject in ctlDashboardList1.GetSelectedRows<Entity>())
            {
                action.SetAffectedObject(selectedObject);
                ClientContext.ClientSession.Services.ControlContext.InvokeAction(action, edgeType);
            }
        }


    }
}
