/*
 * Shows a list of RF remote records in a grid. The user adds to it in three ways: by picking
 * existing remotes in a search dialog, by dragging them in, or by detecting a new remote through a
 * review dialog and then saving it. Every path that adds a remote first checks its ID against the
 * bound list and then calls Add on the binding source. Callers must assign a List of RfRemote to
 * DataSource before any add runs, because the duplicate check calls Find on that list. A value
 * edited in one cell is copied to every selected row, and the trash column deletes the focused
 * row.
 */
#region using 

using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

#endregion using 

namespace App.Schematics
{
    [System.ComponentModel.ComplexBindingPropertiesAttribute("DataSource")]
    public partial class RfRemoteListControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Blocks re-entry. SetRowCellValue raises CellValueChanged again for each row, and without
        /// this flag each of those calls would fan out across the selection once more.
        /// </summary>
        private bool m_editingMultiple;

        public RfRemoteListControl()
        {
            InitializeComponent();

            {
                // Runs only at run time, so the designer never reads the client session or its
                // permissions.
                if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
                {
                    var permSummary = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(RfRemote));

                    // Only the State column follows the session's edit permission for RfRemote; no
                    // other column is changed here.
                    colState.OptionsColumn.AllowEdit = permSummary.Edit;

                    ActionHelpers.PopulateEnumItems(m_EditRfRemoteStatus, typeof(CredentialState));
                }
            }
        }

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [IRCategory("Data")]
        public List<RfRemote> DataSource
        {
            // Returns null while the binding source holds anything other than a List of RfRemote,
            // including the type the designer assigns.
            get { return bindingSource1.DataSource as List<RfRemote>; }
            set { bindingSource1.DataSource = value; }
        }

        private void OnGridCellValueChanged(Object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (m_editingMultiple)
                return;

            // With fewer than two rows selected, the normal single-cell edit has already applied,
            // so nothing is copied. With three rows selected and State changed on one of them, the
            // value is written to all three, including the row already changed.
            int[] rows = m_gridView.GetSelectedRows();

            if (rows.Length < 2)
                return;

            m_editingMultiple = true;

            foreach (int row in rows)
            {
                m_gridView.SetRowCellValue(row, e.Column, e.Value);
            }

            m_editingMultiple = false;
        }

        private void OnGridView_SelectionChanged(Object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (m_gridView.IsEditing == false)
                m_gridView.ShowEditor();
        }

        private void OnAddButtonClick(Object sender, ItemClickEventArgs e)
        {
            // The "Available Remotes" category shows only remotes in an active credential state
            // that have no user; "All Remotes" has no filter. If the dialog returns null, nothing
            // is added.
            IEnumerable<RfRemote> cards = FindEntityForm.SelectObjects<RfRemote>(
                              new List<FindEntityForm.EntityCategory>
                              {
                                  new FindEntityForm.EntityCategory(
                                      TS.Translate("Available Remotes"),
                                      ImageResources.DBEdit_RF_Remote_16x16,
                                      typeof(RfRemote),
                                      Filter.And(
                                          Filter.AnyOf("State", RfRemote.ActiveCredentialStates),
                                          Filter.IsNull("User")),
                                      null),

                                  new FindEntityForm.EntityCategory(
                                      TS.Translate("All Remotes"),
                                      ImageResources.DBEdit_RF_Remote_16x16,
                                      typeof(RfRemote),
                                      null,
                                      null)
                              },
                              FindEntityForm.CategoryLoadMode.Exclusive, null, 0);

            if (cards != null)
            {
                // Skips remotes whose ID is already listed, so a remote picked twice still gives
                // one row.
                foreach (RfRemote card in cards.Where(t_ => this.CheckForDataSourceDup(t_)))
                {
                    this.bindingSource1.Add(card);
                }
            }
        }

        private void OnRemoveButtonClick(Object sender, ItemClickEventArgs e)
        {
            m_gridView.DeleteSelectedRows();
        }

        private void OnRemoveRepositoryItemButtonPressed(Object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            HyperLinkEdit linkEdit = (HyperLinkEdit)sender;

            // Looks up an entity for the property behind the focused column, writes it into the
            // link editor, and closes the editor so the value is committed to the row.
            if (FindEntityForm.SelectObject(this.m_gridView.DataController.Columns[this.m_gridView.FocusedColumn.FieldName].PropertyDescriptor, out Object entity,
                                        ItemEditorForm.FindOwnerDataSource(this), null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
            {
                linkEdit.EditValue = entity;
                this.m_gridView.CloseEditor();
            }
        }

        private void OnOpenAssignedCredentialLinkEditPressed(Object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // The trash link deletes the focused row instead of opening a link; setting Handled
            // stops the default open-link action.
            m_gridView.DeleteRow(m_gridView.FocusedRowHandle);
            e.Handled = true;
        }

        private void OnOpenRfidNumberLinkCliked(Object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            RfRemote rfRemote = m_gridView.GetFocusedRow() as RfRemote;

            // Opens the focused remote in its entity editor, found by its identity. Handled is
            // then set in every case, so the hex text is never followed as a link.
            if (rfRemote != null && !e.Handled)
            {
                ClientMetadataHolder.Instance.EditEntityItem(rfRemote.GetType(), ORMUtilities.GetEntityIdentity(rfRemote), true);
            }
            e.Handled = true;
        }

        private void OnControl_DragDrop(Object sender, DragEventArgs e)
        {
            // Ignores drops that don't carry a DBObjectCollectionDragObject. Items that aren't
            // RfRemote are dropped silently, and so are duplicates.
            if (!(e.Data.GetData(typeof (DBObjectCollectionDragObject)) is DBObjectCollectionDragObject dragObject))
                return;

            foreach (RfRemote item in dragObject.Items.OfType<RfRemote>().Where(t_ => this.CheckForDataSourceDup(t_)))
            {
                this.bindingSource1.Add(item);
            }

            this.Focus();
        }

        private void OnControl_DragOver(Object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            // Offers Copy when any item type in the drag is RfRemote or a subtype of it. Mixed
            // collections pass this check and are filtered when dropped.
            if (e.Data.GetData(typeof (DBObjectCollectionDragObject)) is DBObjectCollectionDragObject dragCollection && dragCollection.ItemTypes.Any(t_ => typeof(RfRemote).IsAssignableFrom(t_)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private bool CheckForDataSourceDup(RfRemote remote)
        {
            // Compares by ID only and returns true when no listed remote has the same ID.
            return this.DataSource.Find(remoteInList => remoteInList.ID == remote.ID) == null;
        }

        private void FromReviewItemClick(System.Object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (CredentialAcquireForm select = new CredentialAcquireForm())
            {
                select.ReviewType = ReviewBase.ReviewTypes.RFRemote;
                select.HelpText = TS.Translate("Press a button on the RF-remote to detect it's ID");
                select.ToDoText = TS.Translate("Double Click on record to select");
                select.Text = TS.Translate("Find Remote");

                // Cancelling the detection dialog, or the template picker below it, stops before
                // anything is saved.
                if (DialogResult.OK != select.ShowDialog())
                    return;

                var newRemote = new RfRemote();
                newRemote.FobDataHex = select.Credential;
                var remoteTemplate = FindEntityForm.SelectObject<FobTemplate>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
                if (remoteTemplate == null)
                    return;
                newRemote.Template = remoteTemplate;
                // The site is the highest one where the session may create an RfRemote, found
                // relative to the focused navigation site. The remote is saved before it is added
                // to the list, so the list only gets it after the save call returns.
                newRemote.Site = ClientContext.ClientSession.Services.UtilityServices.GetHighestSiteWithCreatePermissions(typeof(RfRemote), ((NavigationGroup)NavigationState.Instance.FocussedSite).ID, newRemote.ID);
                ClientContext.ClientSession.DataServices.SaveEntity(newRemote);

                this.bindingSource1.Add(newRemote);
            }
        }
    }
}
