using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    /// <summary>Carries the site ACL that became current in a SitePermissionsControl.</summary>
    public class SiteAclEventArgs : EventArgs
    {
        public SiteAclEventArgs(ACLSite siteAcl)
        {
            SiteACL = siteAcl;
        }

        public ACLSite SiteACL { get; private set; }
    }

    /// <summary>
    /// Tree of the navigation groups with an operator type's site rights on each. A group that has
    /// no site ACL yet gets one (added to the operator type's SiteACL) when it is focused or edited;
    /// focusing a group raises SiteAclChanged with its ACL.
    /// </summary>
    public class SitePermissionsControl : DevExpress.XtraEditors.XtraUserControl
    {
        private OperatorType m_oDataSource;
        private readonly List<SiteAclRow> m_rows = new List<SiteAclRow>();

        public event EventHandler<SiteAclEventArgs> SiteAclChanged;

        public SitePermissionsControl()
        {
            InitializeComponent();
        }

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

        private void LoadDataSource()
        {
            m_rows.Clear();
            if (m_oDataSource != null)
            {
                foreach (NavigationGroup group in NavigationState.Instance.Groups.OrderBy(g => g.Name))
                {
                    m_rows.Add(new SiteAclRow(m_oDataSource, group));
                }
            }
            m_treeSites.DataSource = m_rows;
            m_treeSites.RefreshDataSource();
            m_treeSites.ExpandToLevel(1);
            OnFocusedSiteChanged();
        }

        private void OnFocusedSiteChanged()
        {
            var row = m_treeSites.GetDataRecordByNode(m_treeSites.FocusedNode) as SiteAclRow;
            SiteAclChanged?.Invoke(this, new SiteAclEventArgs(row?.ACL));
        }

        private void m_treeSites_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            OnFocusedSiteChanged();
        }

        private void m_treeSites_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            m_treeSites.Refresh();
        }

        /// <summary>One navigation group and the operator type's ACL for it.</summary>
        public class SiteAclRow
        {
            private readonly OperatorType m_operatorType;
            private ACLSite m_acl;

            public SiteAclRow(OperatorType operatorType, NavigationGroup group)
            {
                m_operatorType = operatorType;
                Group = group;
                m_acl = operatorType.SiteACL.FirstOrDefault(a => a.Group != null && a.Group.ID == group.ID);
            }

            public NavigationGroup Group { get; private set; }

            public int ID => Group.ID;

            public int ParentID => Group.ParentId;

            public string Name => Group.Name;

            /// <summary>The group's site ACL, created and added to the operator type on first use.</summary>
            public ACLSite ACL
            {
                get
                {
                    if (m_acl == null)
                    {
                        m_acl = new ACLSite(m_operatorType, Group);
                        m_operatorType.SiteACL.Add(m_acl);
                    }
                    return m_acl;
                }
            }

            public bool View { get => m_acl != null && m_acl.View; set => ACL.View = value; }

            public bool Edit { get => m_acl != null && m_acl.Edit; set => ACL.Edit = value; }

            public bool AddSubSite { get => m_acl != null && m_acl.AddSubSite; set => ACL.AddSubSite = value; }

            public bool AddKeyword { get => m_acl != null && m_acl.AddKeyword; set => ACL.AddKeyword = value; }

            public bool Delete { get => m_acl != null && m_acl.Delete; set => ACL.Delete = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_treeSites = new DevExpress.XtraTreeList.TreeList();
            this.m_editCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeSites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editCheck)).BeginInit();
            this.SuspendLayout();
            this.m_treeSites.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
                CreateColumn("Name", TS.Translate("Site"), 0, null),
                CreateColumn("View", TS.Translate("View"), 1, m_editCheck),
                CreateColumn("Edit", TS.Translate("Edit"), 2, m_editCheck),
                CreateColumn("AddSubSite", TS.Translate("Add Sub-Site"), 3, m_editCheck),
                CreateColumn("AddKeyword", TS.Translate("Add Keyword"), 4, m_editCheck),
                CreateColumn("Delete", TS.Translate("Delete"), 5, m_editCheck)});
            this.m_treeSites.KeyFieldName = "ID";
            this.m_treeSites.ParentFieldName = "ParentID";
            this.m_treeSites.RootValue = -1;
            this.m_treeSites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treeSites.Name = "m_treeSites";
            this.m_treeSites.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.m_editCheck });
            this.m_treeSites.TabIndex = 0;
            this.m_treeSites.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_treeSites_FocusedNodeChanged);
            this.m_treeSites.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.m_treeSites_CellValueChanged);
            this.m_editCheck.Name = "m_editCheck";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_treeSites);
            this.Name = "ctlSitePermissions";
            this.Size = new System.Drawing.Size(639, 330);
            ((System.ComponentModel.ISupportInitialize)(this.m_treeSites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editCheck)).EndInit();
            this.ResumeLayout(false);
        }

        private static DevExpress.XtraTreeList.Columns.TreeListColumn CreateColumn(string field, string caption, int index, DevExpress.XtraEditors.Repository.RepositoryItem edit)
        {
            var column = new DevExpress.XtraTreeList.Columns.TreeListColumn { FieldName = field, Caption = caption, Name = "col" + field, VisibleIndex = index, ColumnEdit = edit };
            column.OptionsColumn.ReadOnly = edit == null;
            return column;
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTreeList.TreeList m_treeSites;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_editCheck;
    }
}
