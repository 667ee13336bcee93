/*
 * Shows a tree of permissionable entity types under an "All Entities" root, grouped into one
 * category node per RibbonPages value, with View, Edit, Create and Delete check cells for each
 * row. Setting DataSource or PermissionSite rebuilds the tree through LoadDataSource, which first
 * adds any missing type entries to the ACL site and then creates a new PermissionContext. Each
 * check change closes the cell editor, saves through that context and refreshes the tree.
 * NodeCellStyle then colours each permission cell from the effective permission of the site's
 * group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using IXLAVO.Integriti.Client.UI.Modules.Permissions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using System.Drawing;
using IXLAVO.ORM;

namespace App.Schematics
{
    public class TypePermissionsControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Variables

        private OperatorType m_oDataSource;
        private ACLSite m_oACLSite;
        private PermissionContext permissionController;
        /// <summary>
        /// Keyed by entity Type for entity rows and by RibbonPages name strings for category rows;
        /// its Images list becomes the tree's state image list.
        /// </summary>
        private ImageCache<object> m_imageHelper = new ImageCache<object>();
        private System.ComponentModel.IContainer components;
        #endregion Variables

        #region Constructor
        public TypePermissionsControl()
        {
            InitializeComponent();
            // Both editors map checked to Grant and unchecked to Deny. The grayed state differs:
            // the main editor maps it to Inherit, while the blank-null editor maps it to null,
            // which category cells use when they have no value.
            m_editPermission.ValueChecked = m_editPermissionBlankNull.ValueChecked = PermissionType.Grant;
            m_editPermission.ValueUnchecked = m_editPermissionBlankNull.ValueUnchecked = PermissionType.Deny;
            m_editPermission.ValueGrayed = PermissionType.Inherit;
            m_editPermissionBlankNull.ValueGrayed = null;
            // Without a registry, no icons are cached and StateImageList stays unset.
            if (EntityInfo.HasRegistry)
            {
                foreach (var item in EntityInfo.Registry.Entities)
                {
                    m_imageHelper.AddImage(item.EntityType, item.SmallIconImage);
                }

                // Distinct drops repeated values that GetValues returns when enum members share
                // one underlying value.
                foreach (RibbonPages item in Enum.GetValues(typeof(RibbonPages)).Cast<RibbonPages>().Distinct())
                {
                    m_imageHelper.AddImage(item.ToString(), RibbonBuilderBase.GetPageIcon(item));
                }
                m_treePermissions.StateImageList = m_imageHelper.Images;
            }
        }
        #endregion Constructor

        /// <summary>
        /// Assigning this rebuilds the whole tree, but nothing is built until PermissionSite is
        /// non-null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), IRCategory("Data"), RefreshProperties(System.ComponentModel.RefreshProperties.All), Bindable(true)]
        public OperatorType DataSource
        {
            get { return m_oDataSource; }
            set
            {
                m_oDataSource = value;
                LoadDataSource();
            }
        }

        /// <summary>
        /// Assigning this rebuilds the tree, so setting both properties runs LoadDataSource twice.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(System.ComponentModel.RefreshProperties.All), IRCategory("Data"), Bindable(true)]
        public ACLSite PermissionSite
        {
            get { return m_oACLSite; }
            set
            {
                m_oACLSite = value;
                LoadDataSource();
            }
        }

        /// <summary>
        /// A flat list that backs the tree's data binding; it is cleared and refilled on every
        /// load, with AddToList flattening the root's hierarchy into it.
        /// </summary>
        private List<BaseACLTypeTreeItem> m_listTypes = new List<BaseACLTypeTreeItem>();
        private void LoadDataSource()
        {
            if (m_oACLSite == null)
                return;
            permissionController = new PermissionContext(NavigationState.Instance.Groups, DataSource);


            // Matching is by the short type Name, so only registry types whose name is absent get
            // a new ACLEntityType added to the site.
            var existingTypes = new HashSet<string>();
            foreach (var item in m_oACLSite.TypePermissions)
            {
                existingTypes.Add(item.TypeName);
            }

            m_listTypes.Clear();

            var rootTreeItem = new ACLTypeRootTreeItem(TS.Translate("All Entities"), typeof(Entity));
            var categoryTreeItems = new Dictionary<RibbonPages, ACLTypeCategoryTreeItem>();

            // Every RibbonPages value gets a category under the root; the ones left empty are
            // removed after the entities are placed.
            foreach (RibbonPages item in Enum.GetValues(typeof(RibbonPages)).Cast<RibbonPages>().Distinct())
            {
                var categoryTreeItem = new ACLTypeCategoryTreeItem(EnumDescriptionTypeConverter.GetEnumDescription(item), item.ToString());
                rootTreeItem.AddChild(categoryTreeItem);
                categoryTreeItems[item] = categoryTreeItem;
            }

            // Keeps concrete types that implement IPermissionableObject, sorted by DisplayName so
            // rows within each category are alphabetical. The false argument means a
            // ClassMappingAttribute inherited from a base class does not count.
            foreach (var dbEntity in EntityInfo.Registry.Entities.Where(x => !x.EntityType.IsAbstract && typeof(IPermissionableObject).IsAssignableFrom(x.EntityType)).OrderBy(x => x.DisplayName))
            {
                if (Attribute.IsDefined(dbEntity.EntityType, typeof(ClassMappingAttribute), false))
                {
                    if (!existingTypes.Contains(dbEntity.EntityType.Name))
                    {
                        m_oACLSite.TypePermissions.Add(new ACLEntityType(dbEntity.EntityType));
                    }

                    // Keeps buttons with ClientType 0 or Communicator. A type with none falls back
                    // to the Unminimise page, so it still appears in the tree.
                    IEnumerable<RibbonItemDescriptor> ribbonButtonInfos = dbEntity.RibbonButtons.Where(x => x.ClientType == 0 || x.ClientType == ClientApplicationType.Communicator);
                    if (!ribbonButtonInfos.Any())
                    {
                        ribbonButtonInfos = new List<RibbonItemDescriptor>()
                        {
                            new RibbonItemDescriptor(RibbonPages.Unminimise,RibbonGroups.None)
                        };
                    }

                    foreach (RibbonItemDescriptor item in ribbonButtonInfos)
                    {
                        // A type with buttons on several pages is added under each of those
                        // categories, using the same item object each time.
                        categoryTreeItems[item.RibbonPage].AddChild(m_oACLSite.ValidTypePermissions.First(x => x.Type == dbEntity.EntityType));
                    }
                }
            }

            // Remove the categories that have no children
            rootTreeItem.Children.RemoveAll(x => x is ACLTypeCategoryTreeItem && !((ACLTypeCategoryTreeItem)x).Children.Any());

            // ExpandToLevel(0) opens the root so the category nodes are visible.
            rootTreeItem.AddToList(m_listTypes);
            m_treePermissions.DataSource = m_listTypes;
            m_treePermissions.RefreshDataSource();
            m_treePermissions.ExpandToLevel(0);
        }

        private void m_treePermissions_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            var permissionsRecord = m_treePermissions.GetDataRecordByNode(e.Node) as BaseACLTypeTreeItem;
            if (permissionsRecord != null)
            {
                // The key is either an entity Type or a page name, matching the keys the
                // constructor used.
                e.NodeImageIndex = m_imageHelper.IndexOf(permissionsRecord.ImageKey);
            }
        }

        /// <summary>
        /// CloseEditor posts the pending check value into the bound item before Save. Refresh then
        /// repaints the tree so the NodeCellStyle colours reflect the saved state.
        /// </summary>
        private void type_EditValueChanged(object sender, EventArgs e)
        {
            m_treePermissions.CloseEditor();
            permissionController.Save();
            m_treePermissions.Refresh();
        }

        /// <summary>
        /// Whatever state the blank-null editor is changed to, its value is replaced with Inherit
        /// before it is posted and saved.
        /// </summary>
        private void keyDownHandler(object sender, EventArgs e)
        {
            var control = (DevExpress.XtraEditors.CheckEdit)sender;
            control.EditValue = PermissionType.Inherit;
            // Save changes
            m_treePermissions.CloseEditor();
            permissionController.Save();
            m_treePermissions.Refresh();
        }

        /// <summary>
        /// Only category rows whose cell value is null get the blank-null editor, so the null is
        /// drawn with the blank image; every other row keeps the main editor.
        /// </summary>
        private void m_treePermissions_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (m_editPermission.Equals(e.Column.ColumnEdit))
            {
                var type = m_treePermissions.GetDataRecordByNode(e.Node) as ACLTypeCategoryTreeItem;
                if (type != null && e.Node.GetValue(e.Column) == null)
                {
                    e.RepositoryItem = m_editPermissionBlankNull;
                }
            }
        }

        /// <summary>
        /// Only the four permission columns use m_editPermission; the Name column has no editor and
        /// is left unstyled. True paints the cell green, false paints it red, and null leaves the
        /// default colour.
        /// </summary>
        void m_treePermissions_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (m_editPermission.Equals(e.Column.ColumnEdit))
            {
                var type = m_treePermissions.GetDataRecordByNode(e.Node) as BaseACLTypeTreeItem;
                if (type == null)
                    return;

                // Permissions are evaluated for the group of the current ACL site, not for the
                // operator type.
                var groupID = m_oACLSite.Group.ID;
                bool? hasPerm = false;
                if (colView.Equals(e.Column)) hasPerm = type.CanView(groupID, permissionController);
                if (colEdit.Equals(e.Column)) hasPerm = type.CanEdit(groupID, permissionController);
                if (colCreate.Equals(e.Column)) hasPerm = type.CanCreate(groupID, permissionController);
                if (colDelete.Equals(e.Column)) hasPerm = type.CanDelete(groupID, permissionController);

                if (hasPerm != null)
                {
                    e.Appearance.BackColor = hasPerm == true ? Color.Green : Color.Red;
                }
            }
        }

        /// <summary>
        /// The designer container owns the binding source, so disposing the container also releases
        /// it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form
        /// <summary>
        /// All four permission columns share m_editPermission, which is how CustomNodeCellEdit and
        /// NodeCellStyle recognise them. Only the main editor sets AllowGrayed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_treePermissions = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colView = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_editPermission = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colEdit = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCreate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDelete = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_bindingPermission = new System.Windows.Forms.BindingSource(this.components);
            this.m_editPermissionBlankNull = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_treePermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editPermission)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingPermission)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editPermissionBlankNull)).BeginInit();
            this.SuspendLayout();
            // 
            // m_treePermissions
            // 
            this.m_treePermissions.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colView,
            this.colEdit,
            this.colCreate,
            this.colDelete});
            this.m_treePermissions.DataSource = this.m_bindingPermission;
            this.m_treePermissions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treePermissions.Location = new System.Drawing.Point(0, 0);
            this.m_treePermissions.Name = "m_treePermissions";
            this.m_treePermissions.OptionsBehavior.AllowExpandOnDblClick = false;
            this.m_treePermissions.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.m_treePermissions.OptionsFilter.ExpandNodesOnFiltering = true;
            this.m_treePermissions.OptionsView.ShowAutoFilterRow = true;
            this.m_treePermissions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editPermission,
            this.m_editPermissionBlankNull});
            this.m_treePermissions.Size = new System.Drawing.Size(639, 330);
            this.m_treePermissions.TabIndex = 2;
            this.m_treePermissions.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.m_treePermissions_GetStateImage);
            this.m_treePermissions.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.m_treePermissions_CustomNodeCellEdit);
            this.m_treePermissions.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.m_treePermissions_NodeCellStyle);
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 89;
            // 
            // colView
            // 
            this.colView.ColumnEdit = this.m_editPermission;
            this.colView.FieldName = "View";
            this.colView.Name = "colView";
            this.colView.OptionsColumn.FixedWidth = true;
            this.colView.Visible = true;
            this.colView.VisibleIndex = 1;
            this.colView.Width = 60;
            // 
            // m_editPermission
            // 
            this.m_editPermission.AllowGrayed = true;
            this.m_editPermission.AutoHeight = false;
            this.m_editPermission.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.m_editPermission.ImageOptions.SvgImageChecked = ImageResources.Icon_Deny;
            this.m_editPermission.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.m_editPermission.ImageOptions.ImageGrayed = ImageResources.DBEdit_Permissions_Unselected_16x16;
            this.m_editPermission.ImageOptions.ImageUnchecked = ImageResources.DBEdit_True_16x16;
            this.m_editPermission.Name = "m_editPermission";
            this.m_editPermission.CheckStateChanged += new EventHandler(type_EditValueChanged);
            // 
            // colEdit
            // 
            this.colEdit.ColumnEdit = this.m_editPermission;
            this.colEdit.FieldName = "Edit";
            this.colEdit.Name = "colEdit";
            this.colEdit.OptionsColumn.FixedWidth = true;
            this.colEdit.Visible = true;
            this.colEdit.VisibleIndex = 2;
            this.colEdit.Width = 60;
            // 
            // colCreate
            // 
            this.colCreate.ColumnEdit = this.m_editPermission;
            this.colCreate.FieldName = "Create";
            this.colCreate.Name = "colCreate";
            this.colCreate.OptionsColumn.FixedWidth = true;
            this.colCreate.Visible = true;
            this.colCreate.VisibleIndex = 3;
            this.colCreate.Width = 60;
            // 
            // colDelete
            // 
            this.colDelete.ColumnEdit = this.m_editPermission;
            this.colDelete.FieldName = "Delete";
            this.colDelete.Name = "colDelete";
            this.colDelete.OptionsColumn.FixedWidth = true;
            this.colDelete.Visible = true;
            this.colDelete.VisibleIndex = 4;
            this.colDelete.Width = 60;
            // 
            // m_bindingPermission
            // 
            this.m_bindingPermission.DataSource = typeof(BaseACLTypeTreeItem);
            // 
            // m_editPermissionBlankNull
            // 
            this.m_editPermissionBlankNull.AutoHeight = false;
            this.m_editPermissionBlankNull.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.m_editPermissionBlankNull.ImageOptions.SvgImageChecked = ImageResources.Icon_Deny;
            this.m_editPermissionBlankNull.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.m_editPermissionBlankNull.ImageOptions.ImageGrayed = ImageResources.DBEdit_Blank_16x16;
            this.m_editPermissionBlankNull.ImageOptions.ImageUnchecked = ImageResources.DBEdit_True_16x16;
            this.m_editPermissionBlankNull.Name = "m_editPermissionBlankNull";
            this.m_editPermissionBlankNull.CheckStateChanged += new EventHandler(keyDownHandler);
            // 
            // TypePermissionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_treePermissions);
            this.Name = "ctlTypePermissions";
            this.Size = new System.Drawing.Size(639, 330);
            ((System.ComponentModel.ISupportInitialize)(this.m_treePermissions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editPermission)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingPermission)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editPermissionBlankNull)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList m_treePermissions;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colView;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCreate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDelete;
        private System.Windows.Forms.BindingSource m_bindingPermission;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_editPermission;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_editPermissionBlankNull;
    }
}
