namespace App.Schematics
{
    partial class EntityImportSettingsEditor
    {
        private System.ComponentModel.IContainer components;

        // <summary> 
        // Clean up any resources being used.
        // </summary>
        // <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            m_btnTestImport = new DevExpress.XtraEditors.SimpleButton();
            m_btnResetSettings = new DevExpress.XtraEditors.SimpleButton();
            m_cmbEntityType = new DevExpress.XtraEditors.ComboBoxEdit();
            xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            ctlFieldMappings = new FieldMappingControl();
            xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            m_ctlPropertyGrid = new SearchablePropertyGrid();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            m_layoutEntityType = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            m_layoutTestImport = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_cmbEntityType.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            xtraTabPage1.SuspendLayout();
            xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutEntityType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutTestImport).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(m_btnTestImport);
            layoutControl1.Controls.Add(m_btnResetSettings);
            layoutControl1.Controls.Add(m_cmbEntityType);
            layoutControl1.Controls.Add(xtraTabControl1);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(582, 352);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // m_btnTestImport
            // 
            m_btnTestImport.Location = new System.Drawing.Point(6, 324);
            m_btnTestImport.Name = "m_btnTestImport";
            m_btnTestImport.Size = new System.Drawing.Size(570, 22);
            m_btnTestImport.StyleController = layoutControl1;
            m_btnTestImport.TabIndex = 8;
            m_btnTestImport.Text = IXLAVO.Util.TS.Translate("Test Import...");
            m_btnTestImport.Visible = false;
            m_btnTestImport.Click += TestImportChanges;
            // 
            // m_btnResetSettings
            // 
            m_btnResetSettings.Location = new System.Drawing.Point(405, 6);
            m_btnResetSettings.Name = "m_btnResetSettings";
            m_btnResetSettings.Size = new System.Drawing.Size(171, 22);
            m_btnResetSettings.StyleController = layoutControl1;
            m_btnResetSettings.TabIndex = 7;
            m_btnResetSettings.Text = IXLAVO.Util.TS.Translate("Reset Import Mappings To Default");
            m_btnResetSettings.Click += ResetImportMappings;
            // 
            // m_cmbEntityType
            // 
            m_cmbEntityType.Location = new System.Drawing.Point(109, 6);
            m_cmbEntityType.Name = "m_cmbEntityType";
            m_cmbEntityType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            m_cmbEntityType.Properties.Items.AddRange(new object[] { "Test" });
            m_cmbEntityType.Size = new System.Drawing.Size(292, 20);
            m_cmbEntityType.StyleController = layoutControl1;
            m_cmbEntityType.TabIndex = 6;
            m_cmbEntityType.EditValueChanged += SetupSelectedMappings;
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Location = new System.Drawing.Point(6, 32);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = xtraTabPage1;
            xtraTabControl1.Size = new System.Drawing.Size(570, 288);
            xtraTabControl1.TabIndex = 5;
            xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage1, xtraTabPage2 });
            // 
            // xtraTabPage1
            // 
            xtraTabPage1.Controls.Add(ctlFieldMappings);
            xtraTabPage1.Name = "xtraTabPage1";
            xtraTabPage1.Size = new System.Drawing.Size(568, 263);
            xtraTabPage1.Text = IXLAVO.Util.TS.Translate("Mappings");
            // 
            // ctlFieldMappings
            // 
            ctlFieldMappings.Dock = System.Windows.Forms.DockStyle.Fill;
            ctlFieldMappings.Location = new System.Drawing.Point(0, 0);
            ctlFieldMappings.Name = "ctlFieldMappings";
            ctlFieldMappings.ShowNestedProperties = true;
            ctlFieldMappings.Size = new System.Drawing.Size(568, 263);
            ctlFieldMappings.TabIndex = 0;
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.Controls.Add(m_ctlPropertyGrid);
            xtraTabPage2.Name = "xtraTabPage2";
            xtraTabPage2.Size = new System.Drawing.Size(568, 263);
            xtraTabPage2.Text = IXLAVO.Util.TS.Translate("Properties");
            // 
            // m_ctlPropertyGrid
            // 
            m_ctlPropertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.List;
            m_ctlPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ctlPropertyGrid.EnableContextMenu = true;
            m_ctlPropertyGrid.Location = new System.Drawing.Point(0, 0);
            m_ctlPropertyGrid.MultiSelectEditMode = false;
            m_ctlPropertyGrid.Name = "m_ctlPropertyGrid";
            m_ctlPropertyGrid.ShowRootCategories = true;
            m_ctlPropertyGrid.Size = new System.Drawing.Size(568, 263);
            m_ctlPropertyGrid.TabIndex = 0;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, m_layoutEntityType, layoutControlItem1, m_layoutTestImport });
            Root.Name = "Root";
            Root.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            Root.Size = new System.Drawing.Size(582, 352);
            Root.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = xtraTabControl1;
            layoutControlItem2.Location = new System.Drawing.Point(0, 26);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(574, 292);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // m_layoutEntityType
            // 
            m_layoutEntityType.Control = m_cmbEntityType;
            m_layoutEntityType.Location = new System.Drawing.Point(0, 0);
            m_layoutEntityType.Name = "m_layoutEntityType";
            m_layoutEntityType.Size = new System.Drawing.Size(399, 26);
            m_layoutEntityType.Text = IXLAVO.Util.TS.Translate("Select Entity Type:");
            m_layoutEntityType.TextSize = new System.Drawing.Size(91, 13);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = m_btnResetSettings;
            layoutControlItem1.Location = new System.Drawing.Point(399, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(175, 26);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // m_layoutTestImport
            // 
            m_layoutTestImport.Control = m_btnTestImport;
            m_layoutTestImport.Location = new System.Drawing.Point(0, 318);
            m_layoutTestImport.Name = "m_layoutTestImport";
            m_layoutTestImport.Size = new System.Drawing.Size(574, 26);
            m_layoutTestImport.TextSize = new System.Drawing.Size(0, 0);
            m_layoutTestImport.TextVisible = false;
            m_layoutTestImport.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // ctlEditIntegrationEntityImportSettings
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "ctlEditIntegrationEntityImportSettings";
            Size = new System.Drawing.Size(582, 352);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_cmbEntityType.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            xtraTabPage1.ResumeLayout(false);
            xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutEntityType).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_layoutTestImport).EndInit();
            ResumeLayout(false);
        }

        #endregion
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private FieldMappingControl ctlFieldMappings;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private SearchablePropertyGrid m_ctlPropertyGrid;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.ComboBoxEdit m_cmbEntityType;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutEntityType;
        private DevExpress.XtraEditors.SimpleButton m_btnResetSettings;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton m_btnTestImport;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutTestImport;
    }
}
