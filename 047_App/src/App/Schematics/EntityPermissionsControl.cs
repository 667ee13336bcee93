/*
 * Shows and edits an operator's entity access list in a grid. Setting DataSource points the grid's
 * binding source at that operator's EntityACL list, so rows added or deleted in the grid change
 * that list itself. The Add toolbar button opens an entity picker over five entity types and wraps
 * each picked entity in a new ACLEntity row. Remove deletes the selected rows. Each grid column
 * binds by field name to an ACLEntity property, and the View and Edit flags share one checkbox
 * editor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using DevExpress.XtraBars;

namespace App.Schematics
{
    public class EntityPermissionsControl : XtraUserControl
    {
        #region Properties
        /// <summary>
        /// Backing field for DataSource. It stays null until an operator is assigned.
        /// </summary>
        OperatorType m_dataSource = null;

        [IRCategory("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [Bindable(true)]
        public OperatorType DataSource
        {
            get { return m_dataSource; }
            set
            {
                // The grid is rebound on every assignment, even when the same operator is assigned
                // again.
                m_dataSource = value;
                SetDataSource();
            }
        }

        /// <summary>
        /// Holds the same list reference that the binding source edits, so it mirrors every grid
        /// change.
        /// </summary>
        List<ACLEntity> m_view;

        /// <summary>
        /// Reads EntityACL from whichever operator was last assigned and hands that list to the
        /// binding source.
        /// </summary>
        void SetDataSource()
        {
            m_view = m_dataSource.EntityACL;
            
            m_gridBindingSource.DataSource = m_view;
        }
        #endregion

        #region Methods
        void m_barButtonItemAdd_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Lets the user pick entities from permission groups, doors, door lists, areas and
            // area lists together in one combined picker.
            var entitiesToAdd = FindEntityForm.SelectObjects<Entity>(
                new List<FindEntityForm.EntityCategory>
                {
                    new FindEntityForm.EntityCategory(AttributeHelper.GetTypeName(typeof(PermissionGroup), true), ImageResources.DBEdit_PermissionGroup, typeof(PermissionGroup), null, null),
                    new FindEntityForm.EntityCategory(AttributeHelper.GetTypeName(typeof(Door), true), ImageResources.DBEdit_Door, typeof(Door), null, null),
                    new FindEntityForm.EntityCategory(AttributeHelper.GetTypeName(typeof(DoorList), true), ImageResources.DBEdit_DoorList, typeof(DoorList), null, null),
                    new FindEntityForm.EntityCategory(AttributeHelper.GetTypeName(typeof(Area), true), ImageResources.DBEdit_Area, typeof(Area), null, null),
                    new FindEntityForm.EntityCategory(AttributeHelper.GetTypeName(typeof(AreaList), true), ImageResources.DBEdit_AreaList, typeof(AreaList), null, null)
                },
                FindEntityForm.CategoryLoadMode.Combined, (ControllerBase)null, 0);

            // A null result from the picker leaves the grid and the list unchanged.
            if (entitiesToAdd != null)
            {
                // Binding is suspended so the grid does not refresh once per added row. The
                // finally block resumes it even if an add throws.
                m_gridBindingSource.SuspendBinding();

                try
                {
                    foreach (var entityToAdd in entitiesToAdd)
                    {
                        m_gridBindingSource.Add(new ACLEntity(entityToAdd));
                    }
                }
                finally
                {
                    m_gridBindingSource.ResumeBinding();
                }
            }
        }

        void m_barButtonItemRemove_ItemClick(object sender, ItemClickEventArgs e)
        {
            // MultiSelect is enabled, so every selected row is removed from the bound list in one
            // call.
            m_gridView.DeleteSelectedRows();
        }

        #endregion

        #region Designer Garb

        public EntityPermissionsControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns the binding source and the bar manager, so disposing it releases
            // both.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The binding source starts with typeof(ACLEntity) so the columns have a schema before a
        /// real list is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_grid = new DevExpress.XtraGrid.GridControl();
            this.m_gridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDeny = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEntity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editEntity = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.colView = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editCheckbox = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colEdit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_barManage = new DevExpress.XtraBars.BarManager(this.components);
            this.m_barTools = new DevExpress.XtraBars.Bar();
            this.m_barButtonItemAdd = new DevExpress.XtraBars.BarButtonItem();
            this.m_barButtonItemRemove = new DevExpress.XtraBars.BarButtonItem();
            this.m_barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.m_barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.m_barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.m_barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.colDelete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChangePermissions = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManage)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grid
            // 
            this.m_grid.DataSource = this.m_gridBindingSource;
            this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grid.Location = new System.Drawing.Point(0, 26);
            this.m_grid.MainView = this.m_gridView;
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editCheckbox,
            this.m_editEntity});
            this.m_grid.Size = new System.Drawing.Size(519, 277);
            this.m_grid.TabIndex = 2;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_gridBindingSource
            // 
            this.m_gridBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Permissions.ACLEntity);
            // 
            // m_gridView
            // 
            this.m_gridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDeny,
            this.colEntity,
            this.colView,
            this.colEdit,
            this.colDelete,
            this.colChangePermissions});
            this.m_gridView.GridControl = this.m_grid;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_gridView.OptionsCustomization.AllowGroup = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsView.ShowAutoFilterRow = true;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            // 
            // colDeny
            // 
            this.colDeny.FieldName = "Deny";
            this.colDeny.Name = "colDeny";
            this.colDeny.OptionsColumn.FixedWidth = true;
            this.colDeny.Visible = true;
            this.colDeny.VisibleIndex = 0;
            this.colDeny.Width = 40;
            // 
            // colEntity
            // 
            this.colEntity.ColumnEdit = this.m_editEntity;
            this.colEntity.FieldName = "Entity";
            this.colEntity.Name = "colEntity";
            this.colEntity.Visible = true;
            this.colEntity.VisibleIndex = 1;
            this.colEntity.Width = 163;
            // 
            // m_editEntity
            // 
            this.m_editEntity.AutoHeight = false;
            this.m_editEntity.Name = "m_editEntity";
            this.m_editEntity.ReadOnly = false;
            // 
            // colView
            // 
            this.colView.ColumnEdit = this.m_editCheckbox;
            this.colView.FieldName = "View";
            this.colView.Name = "colView";
            this.colView.OptionsColumn.FixedWidth = true;
            this.colView.Visible = true;
            this.colView.VisibleIndex = 2;
            // 
            // m_editCheckbox
            // 
            this.m_editCheckbox.AutoHeight = false;
            this.m_editCheckbox.Name = "m_editCheckbox";
            // 
            // colEdit
            // 
            this.colEdit.ColumnEdit = this.m_editCheckbox;
            this.colEdit.FieldName = "Edit";
            this.colEdit.Name = "colEdit";
            this.colEdit.OptionsColumn.FixedWidth = true;
            this.colEdit.Visible = true;
            this.colEdit.VisibleIndex = 3;
            // 
            // m_barManage
            // 
            this.m_barManage.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_barTools});
            this.m_barManage.DockControls.Add(this.m_barDockControlTop);
            this.m_barManage.DockControls.Add(this.m_barDockControlBottom);
            this.m_barManage.DockControls.Add(this.m_barDockControlLeft);
            this.m_barManage.DockControls.Add(this.m_barDockControlRight);
            this.m_barManage.Form = this;
            this.m_barManage.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_barButtonItemAdd,
            this.m_barButtonItemRemove});
            this.m_barManage.MaxItemId = 2;
            // 
            // m_barTools
            // 
            this.m_barTools.BarName = "Tools";
            this.m_barTools.DockCol = 0;
            this.m_barTools.DockRow = 0;
            this.m_barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_barButtonItemAdd, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_barButtonItemRemove, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.m_barTools.OptionsBar.DisableCustomization = true;
            this.m_barTools.OptionsBar.DrawDragBorder = false;
            this.m_barTools.OptionsBar.UseWholeRow = true;
            this.m_barTools.Text = TS.Translate("Tools");
            // 
            // m_barButtonItemAdd
            // 
            this.m_barButtonItemAdd.Caption = TS.Translate("Add");
            this.m_barButtonItemAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.m_barButtonItemAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.m_barButtonItemAdd.Id = 0;
            this.m_barButtonItemAdd.Name = "btnAdd";
            this.m_barButtonItemAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_barButtonItemAdd_ItemClick);
            // 
            // m_barButtonItemRemove
            // 
            this.m_barButtonItemRemove.Caption = TS.Translate("Remove");
            this.m_barButtonItemRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.m_barButtonItemRemove.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.m_barButtonItemRemove.Id = 1;
            this.m_barButtonItemRemove.Name = "btnRemove";
            this.m_barButtonItemRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_barButtonItemRemove_ItemClick);
            // 
            // m_barDockControlTop
            // 
            this.m_barDockControlTop.CausesValidation = false;
            this.m_barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.m_barDockControlTop.Size = new System.Drawing.Size(519, 26);
            // 
            // m_barDockControlBottom
            // 
            this.m_barDockControlBottom.CausesValidation = false;
            this.m_barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_barDockControlBottom.Location = new System.Drawing.Point(0, 303);
            this.m_barDockControlBottom.Size = new System.Drawing.Size(519, 0);
            // 
            // m_barDockControlLeft
            // 
            this.m_barDockControlLeft.CausesValidation = false;
            this.m_barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_barDockControlLeft.Location = new System.Drawing.Point(0, 26);
            this.m_barDockControlLeft.Size = new System.Drawing.Size(0, 277);
            // 
            // m_barDockControlRight
            // 
            this.m_barDockControlRight.CausesValidation = false;
            this.m_barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_barDockControlRight.Location = new System.Drawing.Point(519, 26);
            this.m_barDockControlRight.Size = new System.Drawing.Size(0, 277);
            // 
            // colDelete
            // 
            this.colDelete.FieldName = "Delete";
            this.colDelete.Name = "colDelete";
            this.colDelete.OptionsColumn.FixedWidth = true;
            this.colDelete.Visible = true;
            this.colDelete.VisibleIndex = 4;
            // 
            // colChangePermissions
            // 
            this.colChangePermissions.FieldName = "ChangePermissions";
            this.colChangePermissions.Name = "colChangePermissions";
            this.colChangePermissions.OptionsColumn.FixedWidth = true;
            this.colChangePermissions.Visible = true;
            this.colChangePermissions.VisibleIndex = 5;
            // 
            // ctlEntityPermissions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.m_barDockControlLeft);
            this.Controls.Add(this.m_barDockControlRight);
            this.Controls.Add(this.m_barDockControlBottom);
            this.Controls.Add(this.m_barDockControlTop);
            this.Name = "ctlEntityPermissions";
            this.Size = new System.Drawing.Size(519, 303);
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManage)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl m_grid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colDeny;
        private DevExpress.XtraGrid.Columns.GridColumn colEntity;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_editCheckbox;
        private DevExpress.XtraGrid.Columns.GridColumn colEdit;
        private System.Windows.Forms.BindingSource m_gridBindingSource;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editEntity;
        private DevExpress.XtraBars.BarManager m_barManage;
        private DevExpress.XtraBars.Bar m_barTools;
        private DevExpress.XtraBars.BarButtonItem m_barButtonItemAdd;
        private DevExpress.XtraBars.BarButtonItem m_barButtonItemRemove;
        private DevExpress.XtraBars.BarDockControl m_barDockControlTop;
        private DevExpress.XtraBars.BarDockControl m_barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl m_barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl m_barDockControlRight;
        private DevExpress.XtraGrid.Columns.GridColumn colView;
        #endregion

        private DevExpress.XtraGrid.Columns.GridColumn colDelete;
        private DevExpress.XtraGrid.Columns.GridColumn colChangePermissions;
    }
}
