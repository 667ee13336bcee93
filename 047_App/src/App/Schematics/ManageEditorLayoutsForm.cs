/*
 * A modal dialog for managing editor layout sets: it shows them in a grid and lets the user choose
 * one default set, create new sets and mark sets for deletion. EditLayoutSets copies the caller's
 * sets into a list, binds it through Layouts and shows the form. Grid clicks and buttons change
 * that list and RemovedLayouts in memory only. Unless OK is pressed, Cancelled stays true; after
 * OK, EditLayoutSets saves every remaining set and deletes every removed one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// A form for managing editor layout sets
    /// </summary>
    public class ManageEditorLayoutsForm : XtraForm
    {
        /// <summary>
        /// Starts true in the constructor and only btnOk_Click clears it, so closing the form in
        /// any other way counts as a cancel.
        /// </summary>
        private bool cancelled;
        private List<EditorLayoutSet> layoutSets;
        private List<EditorLayoutSet> removedLayouts;

        /// <summary>
        /// the default layout set
        /// </summary>
        EditorLayoutSet layout;

        /// <summary>
        /// Set by gridView1_Click to the set that just lost its default flag, or null if no set was
        /// default.
        /// </summary>
        EditorLayoutSet removingLayout;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnDeleteLayout;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView linkedItemsView;
        private DevExpress.XtraGrid.Columns.GridColumn colSetName;
        private DevExpress.XtraGrid.Columns.GridColumn colIsDefault;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkLoadStartup;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkSaveExit;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnCreateNew;

        /// <summary>
        /// A flag for the result, true if cancelled.
        /// </summary>
        public bool Cancelled
        {
            get { return cancelled; }
            set { cancelled = value; }
        }

        #region Constructors

        /// <summary>
        ///  Constructor
        /// </summary>
        public ManageEditorLayoutsForm()
        {
            Cancelled = true;
            InitializeComponent();
            RemovedLayouts = new List<EditorLayoutSet>();
        }
        #endregion

        /// <summary>
        /// The setter remembers the last set flagged IsDefault as the current default. A null value
        /// throws in the foreach loop.
        /// </summary>
        public List<EditorLayoutSet> Layouts
        {
            get { return layoutSets; }
            set
            {
                layoutSets = value;

                foreach (var ls in layoutSets) {
                    if(ls.IsDefault)
                        layout = ls;
                }

                // The list itself is bound, so Add or Remove on Layouts followed by RefreshData
                // updates the grid.
                gridControl1.DataSource = layoutSets;
            }
        }

        public List<EditorLayoutSet> RemovedLayouts
        {
            get { return removedLayouts; }
            set { removedLayouts = value; }
        }

        #region Events

        /// <summary>
        /// Moves the default flag when a cell in the IsDefault column is clicked, since that column
        /// is not editable. Example: A is default and B's cell is clicked, so A.IsDefault becomes
        /// false, B.IsDefault becomes true and layout becomes B.
        /// </summary>
        private void gridView1_Click(object sender, EventArgs e)
        {
            // MousePosition is in screen coordinates, so it is mapped into the grid's client area
            // before the hit test.
            var info = linkedItemsView.CalcHitInfo(gridControl1.PointToClient(MousePosition));

            if (!(info.InRowCell && info.Column.FieldName == "IsDefault"))
                return;

            // Clicking the row that is already default does nothing, so clicking cannot clear the
            // default.
            if (layout == (EditorLayoutSet)linkedItemsView.GetRow(info.RowHandle))
                return;

            removingLayout = layout;
            if (removingLayout != null) {
                removingLayout.IsDefault = false;
            }

            layout = (EditorLayoutSet)linkedItemsView.GetRow(info.RowHandle);
            layout.IsDefault = true;
            linkedItemsView.RefreshData();
        }

        /// <summary>
        /// OK Button Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Commits any pending cell edit to the bound object before the dialog closes.
            linkedItemsView.CloseEditor();
            linkedItemsView.UpdateCurrentRow();
            Cancelled = false;
            Close();
        }

        /// <summary>
        /// Cancel Button Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnDeleteLayout_Click(object sender, EventArgs e)
        {
            var selectedRow = linkedItemsView.GetSelectedRows().FirstOrDefault();
            EditorLayoutSet layoutSet = (EditorLayoutSet)linkedItemsView.GetRow(selectedRow);

            if (layoutSet == null)
                return;

            // Clears the remembered default so a later default change does not touch a removed
            // set. No set is default until the user picks another.
            if (layoutSet.IsDefault)
            {
                layout = null;
            }
            
            // Deletion is deferred: EditLayoutSets deletes these sets only after OK.
            RemovedLayouts.Add(layoutSet);
            Layouts.Remove(layoutSet);
            linkedItemsView.RefreshData();
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            var point = gridControl1.PointToClient(Control.MousePosition);
            var info = linkedItemsView.CalcHitInfo(point);

            // A negative handle means the click was not on a data row, such as a header or empty
            // space.
            if (info.RowHandle >= 0)
                ClientMetadataHolder.Instance.OpenEntityEditor((EditorLayoutSet)linkedItemsView.GetRow(info.RowHandle));
        }

        public static bool EditLayoutSets(IEnumerable<EditorLayoutSet> sets)
        {
            // Copies the sets so that removing rows leaves the caller's collection unchanged.
            var editor = new ManageEditorLayoutsForm { Layouts = new List<EditorLayoutSet>(sets) };
            editor.ShowDialog();

            // Returns true only when OK was pressed.
            if (!editor.Cancelled) {
                foreach (var l in editor.Layouts) {
                    if(l != null)
                        ClientContext.ClientSession.DataServices.SaveEntity(l);
                }

                // Enumerates a snapshot array of the removed list.
                foreach(var l in editor.RemovedLayouts.ToArray())
                    ClientContext.ClientSession.DataServices.DeleteObject(l);
            }

            return !editor.Cancelled;
        }

        private void btnCreateNew_Click(object sender, EventArgs e)
        {
            // A null or empty name creates nothing.
            var setName = TextEntryDialog.Prompt("New Set Name", "Set Name", null);

            if (!string.IsNullOrEmpty(setName))
            {
                var layoutSet = new EditorLayoutSet {Name = setName};
                // The new set is saved at once, so it persists even if the dialog is then
                // cancelled. After OK it is saved again with the other sets.
                ClientContext.ClientSession.DataServices.SaveEntity(layoutSet);

                Layouts.Add(layoutSet);
                linkedItemsView.RefreshData();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is an internal object of the form
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is sorted by Name, so row handles need not match list indices, which is why the
        /// handlers read rows through GetRow.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDeleteLayout = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.linkedItemsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSetName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsDefault = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkLoadStartup = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkSaveExit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnCreateNew = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoadStartup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveExit)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDeleteLayout
            // 
            this.btnDeleteLayout.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnDeleteLayout.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            this.btnDeleteLayout.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnDeleteLayout.Location = new System.Drawing.Point(12, 401);
            this.btnDeleteLayout.Name = "btnDeleteLayout";
            this.btnDeleteLayout.Size = new System.Drawing.Size(109, 23);
            this.btnDeleteLayout.TabIndex = 10;
            this.btnDeleteLayout.Text = TS.Translate("Delete Layout");
            this.btnDeleteLayout.Click += new System.EventHandler(this.btnDeleteLayout_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.linkedItemsView;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkLoadStartup,
            this.chkSaveExit});
            this.gridControl1.Size = new System.Drawing.Size(594, 395);
            this.gridControl1.TabIndex = 11;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.linkedItemsView});
            // 
            // linkedItemsView
            // 
            this.linkedItemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSetName,
            this.colIsDefault,
            this.colNotes});
            this.linkedItemsView.GridControl = this.gridControl1;
            this.linkedItemsView.Name = "gridView1";
            this.linkedItemsView.OptionsCustomization.AllowColumnMoving = false;
            this.linkedItemsView.OptionsCustomization.AllowFilter = false;
            this.linkedItemsView.OptionsCustomization.AllowGroup = false;
            this.linkedItemsView.OptionsCustomization.AllowQuickHideColumns = false;
            this.linkedItemsView.OptionsDetail.EnableMasterViewMode = false;
            this.linkedItemsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.linkedItemsView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.linkedItemsView.OptionsView.ShowGroupPanel = false;
            this.linkedItemsView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSetName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.linkedItemsView.Click += new System.EventHandler(this.gridView1_Click);
            this.linkedItemsView.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // colSetName
            // 
            this.colSetName.Caption = TS.Translate("Name");
            this.colSetName.FieldName = "Name";
            this.colSetName.Name = "colSetName";
            this.colSetName.OptionsColumn.AllowEdit = false;
            this.colSetName.OptionsColumn.ReadOnly = true;
            this.colSetName.Visible = true;
            this.colSetName.VisibleIndex = 0;
            this.colSetName.Width = 180;
            // 
            // colIsDefault
            // 
            this.colIsDefault.Caption = TS.Translate("Default Set");
            this.colIsDefault.ColumnEdit = this.chkLoadStartup;
            this.colIsDefault.FieldName = "IsDefault";
            this.colIsDefault.Name = "colIsDefault";
            this.colIsDefault.OptionsColumn.AllowEdit = false;
            this.colIsDefault.Visible = true;
            this.colIsDefault.VisibleIndex = 2;
            this.colIsDefault.Width = 126;
            // 
            // chkLoadStartup
            // 
            this.chkLoadStartup.AutoHeight = false;
            this.chkLoadStartup.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);
            this.chkLoadStartup.Name = "chkLoadStartup";
            // 
            // colNotes
            // 
            this.colNotes.Caption = TS.Translate("Notes");
            this.colNotes.FieldName = "Notes";
            this.colNotes.Name = "colNotes";
            this.colNotes.OptionsColumn.AllowEdit = false;
            this.colNotes.OptionsColumn.ReadOnly = true;
            this.colNotes.Visible = true;
            this.colNotes.VisibleIndex = 1;
            this.colNotes.Width = 384;
            // 
            // chkSaveExit
            // 
            this.chkSaveExit.AutoHeight = false;
            this.chkSaveExit.Name = "chkSaveExit";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.Image = ImageResources.DBEdit_OK_16x16;
            this.btnOk.Location = new System.Drawing.Point(426, 401);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 13;
            this.btnOk.Text = TS.Translate("OK");
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ImageResources.DBEdit_Error_16x16;
            this.btnCancel.Location = new System.Drawing.Point(507, 401);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = TS.Translate("Cancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnCreateNew
            // 
            this.btnCreateNew.Location = new System.Drawing.Point(127, 401);
            this.btnCreateNew.Name = "btnCreateNew";
            this.btnCreateNew.Size = new System.Drawing.Size(109, 23);
            this.btnCreateNew.TabIndex = 14;
            this.btnCreateNew.Text = TS.Translate("Create New");
            this.btnCreateNew.Click += new System.EventHandler(this.btnCreateNew_Click);
            // 
            // ManageEditorLayoutsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(594, 436);
            this.Controls.Add(this.btnCreateNew);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.btnDeleteLayout);
            this.Name = "frmManageEditorLayouts";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Manage Editor Layout Sets");
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoadStartup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveExit)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
