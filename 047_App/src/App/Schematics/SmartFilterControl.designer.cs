namespace App.Schematics
{
    partial class SmartFilterControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage pageEntities;
        private DevExpress.XtraTab.XtraTabPage pageKeyword;
        private DevExpress.XtraTab.XtraTabPage pageFilter;
        private FilterEditorControl m_editFilter;
        private DbObjectCollectionControl m_editEntities;
        private DbObjectCollectionControl m_editKeywords;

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
            xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            pageEntities = new DevExpress.XtraTab.XtraTabPage();
            m_editEntities = new DbObjectCollectionControl();
            pageKeyword = new DevExpress.XtraTab.XtraTabPage();
            m_editKeywords = new DbObjectCollectionControl();
            pageFilter = new DevExpress.XtraTab.XtraTabPage();
            m_editFilter = new FilterEditorControl();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            pageEntities.SuspendLayout();
            pageKeyword.SuspendLayout();
            pageFilter.SuspendLayout();
            SuspendLayout();
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = pageEntities;
            xtraTabControl1.Size = new System.Drawing.Size(613, 491);
            xtraTabControl1.TabIndex = 0;
            xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { pageEntities, pageKeyword, pageFilter });
            // 
            // pageEntities
            // 
            pageEntities.Controls.Add(m_editEntities);
            pageEntities.Name = "pageEntities";
            pageEntities.Size = new System.Drawing.Size(607, 463);
            pageEntities.Text = IXLAVO.Util.TS.Translate("Entities");
            // 
            // m_editEntities
            // 
            m_editEntities.AskAtRuntime = false;
            m_editEntities.ItemList = null;
            m_editEntities.Dock = System.Windows.Forms.DockStyle.Fill;
            m_editEntities.Location = new System.Drawing.Point(0, 0);
            m_editEntities.Name = "m_editEntities";
            m_editEntities.ParentObject = null;
            m_editEntities.BoundProperty = null;
            m_editEntities.AskAtRuntimeVisible = true;
            m_editEntities.Size = new System.Drawing.Size(607, 463);
            m_editEntities.TabIndex = 0;
            // 
            // pageKeyword
            // 
            pageKeyword.Controls.Add(m_editKeywords);
            pageKeyword.Name = "pageKeyword";
            pageKeyword.Size = new System.Drawing.Size(607, 463);
            pageKeyword.Text = IXLAVO.Util.TS.Translate("Sites / Keywords");
            // 
            // m_editKeywords
            // 
            m_editKeywords.AskAtRuntime = false;
            m_editKeywords.ItemList = null;
            m_editKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
            m_editKeywords.Location = new System.Drawing.Point(0, 0);
            m_editKeywords.Name = "m_editKeywords";
            m_editKeywords.ParentObject = null;
            m_editKeywords.BoundProperty = null;
            m_editKeywords.AskAtRuntimeVisible = true;
            m_editKeywords.Size = new System.Drawing.Size(607, 463);
            m_editKeywords.TabIndex = 1;
            // 
            // pageFilter
            // 
            pageFilter.Controls.Add(m_editFilter);
            pageFilter.Name = "pageFilter";
            pageFilter.Size = new System.Drawing.Size(607, 463);
            pageFilter.Text = IXLAVO.Util.TS.Translate("Filter");
            // 
            // m_editFilter
            // 
            m_editFilter.AutoScroll = true;
            m_editFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            m_editFilter.Location = new System.Drawing.Point(0, 0);
            m_editFilter.Name = "m_editFilter";
            m_editFilter.AskAtRuntime = true;
            m_editFilter.Size = new System.Drawing.Size(607, 463);
            m_editFilter.TabIndex = 0;
            // 
            // SmartFilterControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(xtraTabControl1);
            Name = "ctlSmartFilter";
            Size = new System.Drawing.Size(613, 491);
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            pageEntities.ResumeLayout(false);
            pageKeyword.ResumeLayout(false);
            pageFilter.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}
