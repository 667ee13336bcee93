/*
 * A modal picker that shows layout sets in a read-only grid sorted by name and returns the focused
 * set, or null when the dialog closes without OK. The static SelectLayoutSet builds the form,
 * binds the caller's list, shows it modally and then reads Cancelled, which starts true and is set
 * false in this code only by the OK click. Create New saves a new named set and appends it to that
 * same bound list, so it appears in the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    public class SelectLayoutSetForm : DevExpress.XtraEditors.XtraForm
    {
        private List<IXLAVO.Integriti.DbObjects.EditorLayoutSet> layoutSets;
        private bool cancelled;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView linkedItemsView;
        private DevExpress.XtraGrid.Columns.GridColumn colSetName;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnCreateNew;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes;

        public SelectLayoutSetForm()
        {
            InitializeComponent();
            // Starting as cancelled means Cancel, Escape or closing the window returns no
            // selection.
            Cancelled = true;
        }

        public bool Cancelled
        {
            get
            {
                return cancelled;
            }
            set
            {
                cancelled = value;
            }
        }

        public bool CreateNewVisible
        {
            set { btnCreateNew.Visible = value; }
        }

        public EditorLayoutSet SelectedLayoutSet
        {
            // Uses the focused row rather than the selected rows, so the result is null when no
            // row is focused.
            get { return linkedItemsView.GetFocusedRow() as EditorLayoutSet; }
        }

        public List<EditorLayoutSet> LayoutSets
        {
            get
            {
                return layoutSets;
            }
            set
            {
                layoutSets = value;
                // The grid is bound to this same list instance, so Create New's Add plus
                // RefreshData makes the new set visible.
                gridControl1.DataSource = layoutSets;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Cancelled = false;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void linkedItemsView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // OK stays enabled only while at least one row is selected.
            btnOk.Enabled = linkedItemsView.SelectedRowsCount > 0;
        }

        private void btnCreateNew_Click(object sender, EventArgs e)
        {
            string name = TextEntryDialog.Prompt("New Set Name", "Set Name", null);
            // A null or empty name creates nothing.
            if (!string.IsNullOrEmpty(name))
            {
                EditorLayoutSet newSet = new EditorLayoutSet() { Name = name };
                EditorLayoutSet layoutSet = newSet;
                // The set is saved before it is added, so if the save throws, the list and grid
                // are unchanged; the Add also needs LayoutSets to be non-null.
                ClientContext.ClientSession.DataServices.SaveEntity(layoutSet);
                layoutSet.Layouts = layoutSet.Layouts;
                LayoutSets.Add(layoutSet);
                linkedItemsView.RefreshData();
            }
        }

        public static EditorLayoutSet SelectLayoutSet(List<EditorLayoutSet> layoutSets, bool createNewVisible)
        {
            SelectLayoutSetForm form = new SelectLayoutSetForm
            {
                LayoutSets = layoutSets,
                CreateNewVisible = createNewVisible
            };
            // ShowDialog blocks until the form closes, so Cancelled is read only after the user
            // finishes.
            form.ShowDialog();
            if (!form.Cancelled)
            {
                return form.SelectedLayoutSet;
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            linkedItemsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colSetName = new DevExpress.XtraGrid.Columns.GridColumn();
            colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            btnCreateNew = new DevExpress.XtraEditors.SimpleButton();
            btnOk = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)linkedItemsView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            SuspendLayout();

            //
            // gridControl1
            //
            gridControl1.AllowRestoreSelectionAndFocusedRow = DevExpress.Utils.DefaultBoolean.True;
            gridControl1.Dock = DockStyle.Fill;
            gridControl1.Location = new System.Drawing.Point(0, 0);
            gridControl1.MainView = linkedItemsView;
            gridControl1.Name = "gridControl1";
            gridControl1.Size = new System.Drawing.Size(471, 224);
            gridControl1.TabIndex = 11;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]
            {
                linkedItemsView
            });
            //
            // gridView1
            //
            linkedItemsView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            linkedItemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]
            {
                colSetName,
                colNotes
            });
            linkedItemsView.GridControl = gridControl1;
            linkedItemsView.Name = "gridView1";
            linkedItemsView.OptionsCustomization.AllowColumnMoving = false;
            linkedItemsView.OptionsCustomization.AllowFilter = false;
            linkedItemsView.OptionsCustomization.AllowGroup = false;
            linkedItemsView.OptionsCustomization.AllowQuickHideColumns = false;
            linkedItemsView.OptionsDetail.EnableMasterViewMode = false;
            linkedItemsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            linkedItemsView.OptionsSelection.EnableAppearanceHideSelection = false;
            linkedItemsView.OptionsView.ShowGroupPanel = false;
            linkedItemsView.OptionsView.ShowIndicator = false;
            linkedItemsView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[]
            {
                new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colSetName,
                    DevExpress.Data.ColumnSortOrder.Ascending)
            });
            //
            // colSetName
            //
            colSetName.Caption = IXLAVO.Util.TS.Translate("Set Name");
            colSetName.FieldName = "Name";
            colSetName.Name = "colSetName";
            colSetName.OptionsColumn.AllowEdit = false;
            colSetName.OptionsColumn.ReadOnly = true;
            colSetName.Visible = true;
            colSetName.VisibleIndex = 0;
            colSetName.Width = 211;
            //
            // colNotes
            //
            colNotes.Caption = IXLAVO.Util.TS.Translate("Notes");
            colNotes.FieldName = "Notes";
            colNotes.Name = "colNotes";
            colNotes.OptionsColumn.AllowEdit = false;
            colNotes.OptionsColumn.ReadOnly = true;
            colNotes.Visible = true;
            colNotes.VisibleIndex = 1;
            colNotes.Width = 500;
            //
            // panelControl1
            //
            panelControl1.Controls.Add(btnCreateNew);
            panelControl1.Controls.Add(btnOk);
            panelControl1.Controls.Add(btnCancel);
            panelControl1.Dock = DockStyle.Bottom;
            panelControl1.Location = new System.Drawing.Point(0, 224);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(471, 45);
            panelControl1.TabIndex = 12;
            //
            // btnCreateNew
            //
            btnCreateNew.Location = new System.Drawing.Point(12, 10);
            btnCreateNew.Name = "btnCreateNew";
            btnCreateNew.Size = new System.Drawing.Size(109, 23);
            btnCreateNew.TabIndex = 10;
            btnCreateNew.Text = IXLAVO.Util.TS.Translate("Create New");
            btnCreateNew.Click += btnCreateNew_Click;
            //
            // btnOk
            //
            btnOk.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Image =
                (System.Drawing.Image)ImageResources.DBEdit_OK_16x16;
            btnOk.Location = new System.Drawing.Point(310, 10);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 9;
            btnOk.Text = IXLAVO.Util.TS.Translate("OK");
            btnOk.Click += btnOk_Click;
            //
            // btnCancel
            //
            btnCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Image =
                (System.Drawing.Image)ImageResources.DBEdit_Error_16x16;
            btnCancel.Location = new System.Drawing.Point(391, 10);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 8;
            btnCancel.Text = IXLAVO.Util.TS.Translate("Cancel");
            btnCancel.Click += btnCancel_Click;
            //
            // frmSelectLayoutSet
            //
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(471, 269);
            Controls.Add(gridControl1);
            Controls.Add(panelControl1);
            Name = "frmSelectLayoutSet";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = IXLAVO.Util.TS.Translate("Select Layout Set");
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)linkedItemsView).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
