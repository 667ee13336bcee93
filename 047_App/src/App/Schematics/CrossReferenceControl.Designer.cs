using System.Collections.Generic;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    partial class CrossReferenceControl
        {
            /// <summary>
            /// Required designer variable.
            /// </summary>
            private System.ComponentModel.IContainer components = null;

            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            #region Component Designer generated code

            /// <summary> 
            /// Required method for Designer support - do not modify 
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
            this.m_treeList = new DevExpress.XtraTreeList.TreeList();
            this.colEntity = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colProperty = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_hyperlinkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_hyperlinkEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // m_treeList
            // 
            this.m_treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colEntity,
            this.colProperty});
            this.m_treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treeList.Location = new System.Drawing.Point(0, 0);
            this.m_treeList.Name = "m_treeList";
            this.m_treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_treeList.OptionsView.ShowHorzLines = false;
            this.m_treeList.OptionsView.ShowIndicator = false;
            this.m_treeList.OptionsView.ShowVertLines = false;
            this.m_treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_hyperlinkEdit});
            this.m_treeList.Size = new System.Drawing.Size(437, 454);
            this.m_treeList.TabIndex = 0;
            this.m_treeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.m_treeList_CustomNodeCellEdit);
            this.m_treeList.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.m_treeList_BeforeExpand);
            this.m_treeList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.m_treeList_ShowingEditor);
            // 
            // colEntity
            // 
            this.colEntity.Name = "colEntity";
            this.colEntity.Visible = true;
            this.colEntity.VisibleIndex = 0;
            // 
            // colProperty
            // 
            this.colProperty.Caption = TS.Translate("Property");
            this.colProperty.FieldName = "Property";
            this.colProperty.Name = "colProperty";
            this.colProperty.OptionsColumn.AllowEdit = false;
            this.colProperty.OptionsColumn.AllowFocus = false;
            this.colProperty.Visible = true;
            this.colProperty.VisibleIndex = 1;
            // 
            // m_hyperlinkEdit
            // 
            this.m_hyperlinkEdit.AutoHeight = false;
            this.m_hyperlinkEdit.Name = "m_hyperlinkEdit";
            this.m_hyperlinkEdit.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.m_hyperlinkEdit_OpenLink);
            // 
            // ctlCrossReference
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_treeList);
            this.Name = "ctlCrossReference";
            this.Size = new System.Drawing.Size(437, 454);
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_hyperlinkEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList m_treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colEntity;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colProperty;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit m_hyperlinkEdit;


    }
}
