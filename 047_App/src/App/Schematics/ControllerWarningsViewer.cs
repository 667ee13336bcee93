/*
 * Lists the SystemWarning records of the controller held by the assigned ModuleCache, with
 * filtering turned off and row colours taken from RowColors. Assigning ModuleCache triggers the
 * load; CacheBindingSource and Query are only stored.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class ControllerWarningsViewer : XtraUserControl, IModuleEditor
    {
        private ModuleComponentCache fModuleCache;
        private BindingSource fCacheBindingSource;

        private IModuleDashboardQuery fQuery;

        public ControllerWarningsViewer()
        {
            InitializeComponent();
            // The handler is attached after InitializeComponent because pagedList1 is created
            // there.
            pagedList1.xColumnView1.RowStyle += xColumnView1_RowStyle;
            pagedList1.AllowFilter = false;
        }

        void xColumnView1_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Negative row handles are not data rows, so they keep their default look.
            if (e.RowHandle < 0)
                return;
            // Both colours depend on selection, so selected rows are coloured differently from the
            // rest.
            var selected = pagedList1.xColumnView1.IsRowSelected(e.RowHandle);
            e.Appearance.BackColor = RowColors.HighlightColour(selected);
            e.Appearance.ForeColor = RowColors.NormalTextColour(selected);
        }

        public ModuleComponentCache ModuleCache
        {
            get { return fModuleCache; }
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
            if (ModuleCache == null)
                return;
            // Only warnings whose Controller equals the cache's controller are loaded.
            var filter = IXLAVO.ORM.Filter.Equal("Controller", ModuleCache.Controller);

            pagedList1.LoadType(new App.Grid.ListQuery(typeof(IXLAVO.Integriti.DbObjects.SystemWarning), filter));

            foreach (DevExpress.XtraGrid.Columns.GridColumn col in pagedList1.xColumnView1.Columns)
            {
                // Every loaded row has the same controller, so its name column adds nothing and is
                // hidden.
                if (col.FieldName.Equals("Controller.Name"))
                {
                    col.Visible = false;
                    continue;
                }
            }
        }
    }
}
