/*
 * Shows a set of layouts in a grid and lets the user choose startup layouts, pick sites, and
 * delete, factory-reset or export layouts. ShowManageDialog copies the layouts into the DataSource
 * property, which filters them and binds the result to the grid. ActiveLayoutID feeds the unbound
 * Active Layout column. The click handlers change the shared layouts list in memory, and
 * btnOk_Click saves every entry in it. Deletes, by contrast, go to the data services at once.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using IXLAVO.CompilerServices;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using System.Windows.Forms;
using IXLAVO.Integriti.Client;
using IXLAVO.UI;
using IXLAVO.Util;
// ReSharper disable LocalizableElement

namespace App.Schematics
{
    public partial class ManageLayoutsForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The full list passed in, including entries filtered out of the grid; btnOk_Click saves
        /// all of them.
        /// </summary>
        List<Layout> layouts;
        System.Guid activeLayout;

        public ManageLayoutsForm()
        {
            InitializeComponent();

            ActionHelpers.PopulateEnumItems(ApplicationTypeEdit, typeof (ClientApplicationType));

            // At design time UsageMode is not Runtime, so the designer never touches the client
            // session.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                btnResetLayout.Visible = ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanFactoryResetLayout);
            }
        }

        public List<Layout> DataSource
        {
            get { return layouts; }
            set
            {
                layouts = value;
                UpdateDatasource();
            }
        }

        public System.Guid ActiveLayoutID
        {
            get { return activeLayout; }
            set { activeLayout = value; }
        }

        /// <summary>
        /// Any PersonalLayout switches the grid to personal mode. For example, with two personal
        /// layouts and one system layout, the Site column is hidden and only the two personal
        /// layouts are bound. With no personal layouts, only SystemLayout entries are bound and the
        /// three personal-only columns are hidden. Either way the binding gets a new list, not
        /// layouts itself.
        /// </summary>
        private void UpdateDatasource()
        {
            if (layouts.OfType<PersonalLayout>().Count() > 0)
            {
                colSite.Visible = false;
                layoutBindingSource.DataSource = layouts.OfType<PersonalLayout>().ToList();
            }
            else
            {

                colSaveOnExit.Visible = false;
                colLoadStartup.Visible = false;
                colActiveLayout.Visible = false;
                layoutBindingSource.DataSource = layouts.OfType<SystemLayout>().ToList();                
            }
        }

        public static void ShowManageDialog(IEnumerable<Layout> layouts, System.Guid currentLayoutID)
        {
            // The initializer sets DataSource before ActiveLayoutID, but the unbound column is
            // only read when the grid draws rows, so the order does not matter. The using block
            // disposes the form after the modal dialog closes.
            var f = new ManageLayoutsForm {DataSource = layouts.ToList(), ActiveLayoutID = currentLayoutID};
            using (f)
            {
                f.ShowDialog();
            }
        }

        /// <summary>
        /// The Active Layout column has no backing field, so each row's value is computed here by
        /// comparing its ID with ActiveLayoutID; set requests are ignored.
        /// </summary>
        private void gridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column.FieldName.Equals("ActiveLayout"))
            {
                if (e.IsGetData)
                {
                    Layout l = e.Row as Layout;
                    e.Value = l.ID == ActiveLayoutID;
                }
            }
        }

        /// <summary>
        /// The Load On Startup column is read-only, so clicks are handled here to act like a radio
        /// button within each application type. With A (type X, startup), B (type X) and C (type Y,
        /// startup), clicking B clears A, sets B and leaves C as it is.
        /// </summary>
        private void gridView1_Click(object sender, System.EventArgs e)
        {
            var view = sender as GridView;
            GridHitInfo info = view.CalcHitInfo(view.GridControl.PointToClient(System.Windows.Forms.Control.MousePosition));

            PersonalLayout prow = view.GetRow(info.RowHandle) as PersonalLayout;

            if (info.InRowCell && info.Column.FieldName == "IsDefaultLayout")
            {
                if (prow != null)
                {
                    //Kill all other load-on-startup layouts with the same application type
                    foreach (var l in layouts.OfType<PersonalLayout>().Where(p => p.ApplicationType == prow.ApplicationType))
                    {
                        l.IsDefaultLayout = false;
                    }
                    prow.IsDefaultLayout = true;
                    view.RefreshData();
                }
            }
        }

        /// <summary>
        /// If nothing is selected, FirstOrDefault yields row handle 0.
        /// </summary>
        private void btnDeleteLayout_Click(object sender, System.EventArgs e)
        {
            var rows = gridView1.GetSelectedRows();
            int layoutRow = rows.FirstOrDefault();

            if (gridView1.GetRow(layoutRow) is PersonalLayout && ((PersonalLayout)gridView1.GetRow(layoutRow)).IsDefaultLayout)
            {
                // Passes the startup flag to the first personal layout in layouts with the same
                // application type, in list order.
                var defaultLayout = layouts.OfType<PersonalLayout>().Where(l => l.ApplicationType == ((Layout)gridView1.GetRow(layoutRow)).ApplicationType).FirstOrDefault();
                if (defaultLayout != null)
                {
                    defaultLayout.IsDefaultLayout = true;
                }
            }

            var layout = (Layout)gridView1.GetRow(layoutRow);
            // The delete is sent to the data services straight away, not deferred until OK.
            ClientContext.ClientSession.DataServices.DeleteObject(layout);
            gridView1.DeleteRow(layoutRow);
            gridView1.CloseEditor();
            gridView1.RefreshData();
            // Re-evaluates the button states; the handler never reads its event args, so null is
            // accepted.
            gridView1_FocusedRowChanged(this, null);
        }

        private void btnResetLayout_Click(object sender, System.EventArgs e)
        {
            var layout = gridView1.GetFocusedRow() as Layout;
            if (layout == null)
            {
                return;
            }
            ActionHelpers.ResetLayout(layout);
        }

        /// <summary>
        /// Delete and Reset are usable only while a row is selected and the focused row is a
        /// Layout.
        /// </summary>
        void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            var layout = gridView1.GetFocusedRow() as Layout;
            btnDeleteLayout.Enabled = gridView1.SelectedRowsCount > 0 && layout != null;
            btnResetLayout.Enabled = gridView1.SelectedRowsCount > 0 && layout != null;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            foreach (var l in DataSource)
            {
                ClientContext.ClientSession.DataServices.SaveEntity(l);
            }
            this.Close();
        }


        /// <summary>
        /// Lets the user pick the site of a layout
        /// </summary>
        private void IRHyperlinkSiteEdit_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            //Get source
            var ctrl = sender as BaseEdit;

            // Assigning EditValue on the in-grid editor writes the chosen site to the row;
            // cancelling returns null and leaves the site unchanged.
            SiteKeyword site = FindEntityForm.SelectObject<SiteKeyword>((IEnumerable<FindEntityForm.EntityCategory>)null,
                FindEntityForm.CategoryLoadMode.Combined, (ControllerBase)null, 0);
            if (site != null)
            {
                ctrl.EditValue = site;
            }
        }

        private void btnExportLayout_Click(object sender, System.EventArgs e)
        {
            // Exports only the first selected row, wrapped in a one-item list.
            var currentRow = gridView1.GetSelectedRows().FirstOrDefault();
            var l = (Layout)gridView1.GetRow(currentRow);
            EntityTransfer.ExportEntityList(
                new List<IXLAVO.ORM.DBObject> { l }
            );
        }
    }
}
