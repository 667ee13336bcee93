/*
 * Lists in a DevExpress grid every registered entity type whose editor implements ILayoutEditor,
 * one row per type, and shows whether a custom layout exists for it. The constructor builds the
 * rows once as EntityTypeRow objects. The layouts themselves live in the separately assigned
 * DataSource list and are matched to rows by TargetType. Unbound cells show "Customised" or
 * "Default" and are styled bold or italic. Double-clicking a row opens the layout form and keeps a
 * newly created layout only if it gains layout data. The trash link removes the focused row's
 * layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IXLAVO.Util;
using DevExpress.XtraEditors.Controls;

namespace App.Schematics
{
    public class EntityLayoutEditor : DevExpress.XtraEditors.XtraUserControl
    {
        private System.ComponentModel.IContainer components;
        private GridControl m_gridControl;
        private GridView linkedItemsView;
        private GridColumn colItemType;
        private RepositoryItemImageComboBox m_entityItemType;
        private GridColumn colEditor;
        private GridColumn colRemoveEditor;
        private RepositoryItemHyperLinkEdit m_removeEditor;

        /// <summary>
        /// Rows bound to the grid; filled once in the constructor and never changed afterwards.
        /// </summary>
        List<EntityTypeRow> GridData = new List<EntityTypeRow>();

        public EntityLayoutEditor()
        {
            InitializeComponent();

            //If we're not in design mode
            if (EntityInfo.HasRegistry)
            {
                //Setup the DropDown buttons and options
                this.m_entityItemType.SmallImages = EntityInfo.Registry.Images16x16;

                // The index is incremented before the filter check, so it always equals the
                // entity's position in Registry.Entities; e.g. the third entity gets index 2 even
                // if the first two were skipped.
                int imageIndex = -1;
                foreach (EntityInfo e in EntityInfo.Registry.Entities)
                {
                    //increment the imageindex
                    imageIndex++;

                    //Do nothing if there is no editor type or if its not a layout editor type
                    if (e.EditorType == null || !typeof(ILayoutEditor).IsAssignableFrom(e.EditorType))
                        continue;


                    //Add an entry for each entity type
                    this.m_entityItemType.Items.Add(new ImageComboBoxItem(e.DisplayName, e.EntityType, imageIndex));
                }

                //Create a list of all entity types and pass that to the grid
                foreach (EntityInfo e in EntityInfo.Registry.Entities)
                {
                    // Same filter as the combo loop, so every row's ObjectType has a matching
                    // combo item for its display name and image.
                    if (e.EditorType == null || !typeof(ILayoutEditor).IsAssignableFrom(e.EditorType))
                        continue;

                    GridData.Add(new EntityTypeRow(e.EntityType));
                }
                m_gridControl.DataSource = GridData;
            }
        }

        #region Datasource
        /// <summary>
        /// The list of editors in the control
        /// </summary>
        [System.ComponentModel.Bindable(true),
           System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
           IXLAVO.Util.Translation.IRCategory("Data"),
           System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public List<EntityEditorLayout> DataSource
        {
            get { return m_dataSource; }
            set
            {
                //Update the collection and refresh the grid data
                m_dataSource = value;
                // The caller's list is stored by reference, so later adds and removes change that
                // same list; RefreshData makes the grid recompute the unbound status cells against
                // it.
                linkedItemsView.RefreshData();
            }
        }
        /// <summary>
        /// Starts as an empty list, so lookups work before DataSource is ever assigned.
        /// </summary>
        List<EntityEditorLayout> m_dataSource = new List<EntityEditorLayout>();
        #endregion


        /// <summary>
        /// Rows compare and hash by ObjectType alone, so two rows for the same type are equal.
        /// </summary>
        public class EntityTypeRow
        {
            public EntityTypeRow(Type entityType)
            {
                ObjectType = entityType;
            }
            public Type ObjectType { get; set; }

            public override bool Equals(object obj)
            {
                EntityTypeRow other = obj as EntityTypeRow;
                if (other != null)
                {
                    return other.ObjectType.Equals(this.ObjectType);
                }
                return false;
            }

            public override int GetHashCode()
            {
                return this.ObjectType.GetHashCode();
            }
        }

        /// <summary>
        /// Supplies values only for the "colEditor" unbound column. The first layout whose
        /// TargetType equals the row's type means "Customised"; no match means "Default".
        /// </summary>
        void GridView1_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (e.Column.FieldName.Equals("colEditor"))
            {
                EntityTypeRow thisRow = e.Row as EntityTypeRow;
                if (thisRow == null)
                    return;

                //Get whether we have a layout for the entity type
                if (m_dataSource.FirstOrDefault(i => thisRow.ObjectType.Equals(i.TargetType)) != null)
                {
                    e.Value = "Customised";
                }
                else
                {
                    e.Value = "Default";
                }
            }
        }

        /// <summary>
        /// Acts on the focused row rather than on the row under the mouse. If no layout matches,
        /// nothing is removed but the grid still refreshes.
        /// </summary>
        void m_removeEditor_OpenLink(object sender, OpenLinkEventArgs e)
        {
            EntityTypeRow thisRow =  linkedItemsView.GetRow(linkedItemsView.FocusedRowHandle) as EntityTypeRow;

            //find it in the datasource and return it
            EntityEditorLayout thisEditor = m_dataSource.FirstOrDefault(i => thisRow.ObjectType.Equals(i.TargetType));
            if (thisEditor != null)
                m_dataSource.Remove(thisEditor);

            //Update the grid
            linkedItemsView.RefreshData();
            // Marks the link as handled so the hyperlink editor's default open action does not
            // run.
            e.Handled = true;
        }

        void GridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.Column.FieldName == "colEditor")
            {
                // Matches the exact strings produced by GridView1_CustomUnboundColumnData, so
                // changing one requires changing the other.
                string state = e.CellValue as string;
                if (!string.IsNullOrEmpty(state) && state.Equals("Customised"))
                {
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                }
                else if (!string.IsNullOrEmpty(state) && state.Equals("Default"))
                {
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Italic);
                }
            }
        }

        void GridView1_DoubleClick(object sender, EventArgs e)
        {
            // MousePosition is in screen coordinates and must be converted to grid client
            // coordinates before hit testing.
            System.Drawing.Point p = m_gridControl.PointToClient(System.Windows.Forms.Control.MousePosition);

            //Get the row data
            GridHitInfo gridHitInfo = linkedItemsView.CalcHitInfo(p);
            // Non-negative handles are data rows; clicks on headers, empty space or other non-data
            // areas are ignored.
            if (gridHitInfo.RowHandle >= 0)
            {
                EntityTypeRow thisRow = linkedItemsView.GetRow(gridHitInfo.RowHandle) as EntityTypeRow;

                //Get the layout from the datasource
                bool loadedLayout = true;
                EntityEditorLayout thisEditor = m_dataSource.FirstOrDefault(i => thisRow.ObjectType.Equals(i.TargetType));
                // With no stored layout, a fresh one for the type is created and passed to the
                // form.
                if (thisEditor == null)
                {
                    loadedLayout = false;
                    thisEditor = new EntityEditorLayout(thisRow.ObjectType);
                }
                    

                CustomizeItemEditorLayoutForm.ShowEditor(thisRow.ObjectType, thisEditor);
                //Add the editor to the datasource only if its not been loaded already and there is an editor in the control
                if (!loadedLayout && !string.IsNullOrEmpty(thisEditor.LayoutData))
                    m_dataSource.Add(thisEditor);

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The "colEditor" and "colRemoveEditor" field names are not EntityTypeRow properties, so
        /// both columns are unbound. Rows are sorted ascending by item type, and the three view
        /// handlers and the trash link's OpenLink handler are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_gridControl = new GridControl();
            this.linkedItemsView = new GridView();
            this.colItemType = new GridColumn();
            this.m_entityItemType = new RepositoryItemImageComboBox();
            this.colEditor = new GridColumn();
            this.colRemoveEditor = new GridColumn();
            this.m_removeEditor = new RepositoryItemHyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_entityItemType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_removeEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // m_gridControl
            // 
            this.m_gridControl.Dock = DockStyle.Fill;
            this.m_gridControl.Location = new System.Drawing.Point(0, 0);
            this.m_gridControl.MainView = this.linkedItemsView;
            this.m_gridControl.Name = "gridControl1";
            this.m_gridControl.RepositoryItems.AddRange(new RepositoryItem[] {
            this.m_removeEditor,
            this.m_entityItemType});
            this.m_gridControl.Size = new System.Drawing.Size(443, 391);
            this.m_gridControl.TabIndex = 14;
            this.m_gridControl.ViewCollection.AddRange(new BaseView[] {
            this.linkedItemsView});
            // 
            // linkedItemsView
            // 
            this.linkedItemsView.Columns.AddRange(new GridColumn[] {
            this.colItemType,
            this.colEditor,
            this.colRemoveEditor});
            this.linkedItemsView.GridControl = this.m_gridControl;
            this.linkedItemsView.Name = "gridView1";
            this.linkedItemsView.OptionsCustomization.AllowColumnMoving = false;
            this.linkedItemsView.OptionsCustomization.AllowFilter = false;
            this.linkedItemsView.OptionsCustomization.AllowGroup = false;
            this.linkedItemsView.OptionsCustomization.AllowQuickHideColumns = false;
            this.linkedItemsView.OptionsDetail.EnableMasterViewMode = false;
            this.linkedItemsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.linkedItemsView.OptionsView.ShowGroupPanel = false;
            this.linkedItemsView.SortInfo.AddRange(new GridColumnSortInfo[] {
            new GridColumnSortInfo(this.colItemType, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.linkedItemsView.RowCellStyle += new RowCellStyleEventHandler(this.GridView1_RowCellStyle);
            this.linkedItemsView.CustomUnboundColumnData += new CustomColumnDataEventHandler(this.GridView1_CustomUnboundColumnData);
            this.linkedItemsView.DoubleClick += new EventHandler(this.GridView1_DoubleClick);
            // 
            // colItemType
            // 
            this.colItemType.Caption = TS.Translate("Item Type");
            this.colItemType.ColumnEdit = this.m_entityItemType;
            this.colItemType.FieldName = "ObjectType";
            this.colItemType.Name = "colItemType";
            this.colItemType.OptionsColumn.AllowEdit = false;
            this.colItemType.OptionsColumn.AllowFocus = false;
            this.colItemType.Visible = true;
            this.colItemType.VisibleIndex = 0;
            this.colItemType.Width = 314;
            // 
            // m_entityItemType
            // 
            this.m_entityItemType.AutoHeight = false;
            this.m_entityItemType.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.m_entityItemType.Name = "m_entityItemType";
            // 
            // colEditor
            // 
            this.colEditor.Caption = TS.Translate("Editor");
            this.colEditor.FieldName = "colEditor";
            this.colEditor.Name = "colEditor";
            this.colEditor.OptionsColumn.AllowEdit = false;
            this.colEditor.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colEditor.Visible = true;
            this.colEditor.VisibleIndex = 1;
            this.colEditor.Width = 319;
            // 
            // colRemoveEditor
            // 
            this.colRemoveEditor.Caption = TS.Translate(" ");
            this.colRemoveEditor.ColumnEdit = this.m_removeEditor;
            this.colRemoveEditor.FieldName = "colRemoveEditor";
            this.colRemoveEditor.Name = "colRemoveEditor";
            this.colRemoveEditor.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.colRemoveEditor.Visible = true;
            this.colRemoveEditor.VisibleIndex = 2;
            this.colRemoveEditor.Width = 57;
            // 
            // m_removeEditor
            // 
            this.m_removeEditor.AutoHeight = false;
            this.m_removeEditor.Image = ImageResources.DBEdit_Trashcan_16x16;
            this.m_removeEditor.ImageAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_removeEditor.Name = "m_removeEditor";
            this.m_removeEditor.OpenLink += new OpenLinkEventHandler(this.m_removeEditor_OpenLink);
            // 
            // EntityLayoutEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_gridControl);
            this.Name = "ctlEditEditorLayout";
            this.Size = new System.Drawing.Size(443, 391);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_entityItemType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_removeEditor)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
