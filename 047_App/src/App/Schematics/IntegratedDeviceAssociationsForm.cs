/*
 * Shows device association sets in a two-level grid so a user can tick which pending association
 * changes to apply, then hands the list back. EditAssociations opens the form modally around the
 * caller's list. The grid binds to that same list, so checkbox edits land on its objects, and
 * GetAssociations returns it only when Save closes the dialog with OK. Row-style handlers colour
 * each device row by the mix of its associations' change types, and each association row by its
 * own. The checkbox handler refreshes the other grid level so both colourings stay in step.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class IntegratedDeviceAssociationsForm : XtraForm
    {
        public IntegratedDeviceAssociationsForm(List<PtzAssociationBuilder.DeviceAssociationSet> assoc)
        {
            InitializeComponent();
            // Replaces the design-time type binding with the caller's list; GetAssociations
            // returns null unless this is a List of DeviceAssociationSet.
            bindingSource1.DataSource = assoc;
        }

        public List<PtzAssociationBuilder.DeviceAssociationSet> GetAssociations()
        {
            return bindingSource1.DataSource as List<PtzAssociationBuilder.DeviceAssociationSet>;
        }


        private void btnSaveAssociations_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog in EditAssociations return OK.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Runs on each tick of the Update checkbox, which both grid levels share. The value is
        /// posted first so RefreshData reads the new Update value. Ticking a device refreshes its
        /// detail view (relation index 0); ticking an association refreshes the device rows so
        /// their colour is recomputed.
        /// </summary>
        private void colUpdate_EditValueChanged(object sender, EventArgs e)
        {
            //Make sure the grid changes are committed.
            this.gridControl1.FocusedView.PostEditor();

            //If we are editing the device associations then refresh the detail view.  
            if (this.gridControl1.FocusedView == gridViewAssociations)
            {
                // GetDetailView gives null when the focused device row is not expanded, and then
                // nothing is refreshed.
                var detailView = gridViewAssociations.GetDetailView(gridViewAssociations.FocusedRowHandle, 0) as GridView;
                if (detailView != null)
                    detailView.RefreshData();
            }
            //Ohterwise if we are editing entites then refresh the general grid
            else if (this.gridControl1.FocusedView?.Name == this.gridViewEntityAssociations.Name)
            {
                this.gridControl1.MainView.RefreshData();
            }

        }


        /// <summary>
        /// Hooked to the main device view; the rules below are tried in order and the first match
        /// sets the colour.
        /// </summary>
        private void gridViewEntityAssociations_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            GridView View = sender as GridView;
            var groupAssoc = View.GetRow(e.RowHandle) as PtzAssociationBuilder.DeviceAssociationSet;
            if (groupAssoc == null) return;

            //  Sets the row colour depending on the pending changes of its associations.
            e.HighPriority = true;
            // Example: [None, Add unticked] passes because each one is None, locked or unticked,
            // so Off. [Add, Add], both ticked and unlocked, gives Low. [Add, Remove] falls through
            // to High. An empty Associations list is Off, since All is true on no items.
            if (groupAssoc.Associations.All(it3 => it3.ChangeType == PtzAssociationBuilder.AssociationChangeType.None || it3.Locked || !it3.Update))
            {
                e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.Off, e.Appearance.ForeColor) ?? Color.Empty;

            }
            else if (groupAssoc.Associations.All(it3 => it3.ChangeType == PtzAssociationBuilder.AssociationChangeType.Add))
            {
                e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.Low, e.Appearance.ForeColor) ?? Color.Empty;

            }
            else if (groupAssoc.Associations.All(it3 => it3.ChangeType == PtzAssociationBuilder.AssociationChangeType.Remove))
            {
                e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.Abnormal, e.Appearance.ForeColor) ?? Color.Empty;
            }

            else
                e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.High, e.Appearance.ForeColor) ?? Color.Empty;

            // Selected rows keep the grid's selection look; only the other rows get the computed
            // appearance.
            if (!View.IsRowSelected(e.RowHandle)) RowColors.ApplyAppearance(e.Appearance);
        }

        /// <summary>
        /// Hooked to the association detail view; an unticked row is Off whatever its change type.
        /// </summary>
        private void gridViewGroupAssociations_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            GridView View = sender as GridView;
            var groupAssoc = View.GetRow(e.RowHandle) as PtzAssociationBuilder.EntityAssociation;
            if (groupAssoc == null) return;

            //  Sets the row colour depending on the pending change of the association.
            e.HighPriority = true;
            if (groupAssoc.Update == false)
            {
                e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.Off, e.Appearance.ForeColor) ?? Color.Empty;

            }
            else
            {
                // A change type not listed here leaves BackColor as the grid supplied it.
                switch (groupAssoc.ChangeType)
                {
                    case PtzAssociationBuilder.AssociationChangeType.None:
                    case PtzAssociationBuilder.AssociationChangeType.Locked2:
                        e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.Off, e.Appearance.ForeColor) ?? Color.Empty;
                        break;
                    case PtzAssociationBuilder.AssociationChangeType.Add:
                        e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.Low, e.Appearance.ForeColor) ?? Color.Empty;
                        break;
                    case PtzAssociationBuilder.AssociationChangeType.Remove:
                        e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.Abnormal, e.Appearance.ForeColor) ?? Color.Empty;
                        break;
                    case PtzAssociationBuilder.AssociationChangeType.Update:
                        e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.High, e.Appearance.ForeColor) ?? Color.Empty;
                        break;

                }

            }

            if (!View.IsRowSelected(e.RowHandle)) RowColors.ApplyAppearance(e.Appearance);
        }

        // Makes the checkboxes in the Update column grey when the device is locked.
        private void gridViewEntityAssociations_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // Only the Update column is affected; other columns keep their editors.
            if (!e.Column.Name.Equals(colUpdate.Name)) return;
            GridView View;
            if((View = sender as GridView) == null) return;
            var groupAssoc = View.GetRow(e.RowHandle) as PtzAssociationBuilder.EntityAssociation;
            if (groupAssoc == null || !groupAssoc.Locked) return;
            // Locked rows get a disabled, read-only checkbox, so their Update value can't be
            // changed here.
            e.RepositoryItem = new RepositoryItemCheckEdit { Enabled = false, ReadOnly = true };
            
        }

        /// <summary>
        /// Returns the list after Save, or null on Cancel or any other close. The grid edits the
        /// passed objects directly, so ticks changed before Cancel stay on them.
        /// </summary>
        public static List<PtzAssociationBuilder.DeviceAssociationSet> EditAssociations(List<PtzAssociationBuilder.DeviceAssociationSet> assoc)
        {
            using (var f = new IntegratedDeviceAssociationsForm(assoc))
            {
                var result = f.ShowDialog();
                if (result != DialogResult.OK) return null;
                return f.GetAssociations();
            }
        }
    }
}
