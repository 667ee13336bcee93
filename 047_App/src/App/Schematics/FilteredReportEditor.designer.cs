using IXLAVO.Util;

namespace App.Schematics
{
    partial class FilteredReportEditor
    {

        private DevExpress.XtraEditors.LabelControl m_lblEntityType;
        private DevExpress.XtraEditors.GroupControl m_grpFilter;
        private FilterEditorControl m_editFilter;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboEntityType;
        private DevExpress.XtraTab.XtraTabControl m_tabControl;
        private DevExpress.XtraTab.XtraTabPage m_tabEntity;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraTab.XtraTabPage m_tabOptions;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraEditors.PanelControl panelControl1;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblEntityType = new DevExpress.XtraEditors.LabelControl();
            this.m_grpFilter = new DevExpress.XtraEditors.GroupControl();
            this.m_editFilter = new App.Schematics.FilterEditorControl();
            this.m_cboEntityType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.m_tabEntity = new DevExpress.XtraTab.XtraTabPage();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.m_tabOptions = new DevExpress.XtraTab.XtraTabPage();
            this.m_propertyGrid = new App.Schematics.SearchablePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.m_grpFilter)).BeginInit();
            this.m_grpFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboEntityType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
            this.m_tabControl.SuspendLayout();
            this.m_tabEntity.SuspendLayout();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.m_tabOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblEntityType
            // 
            this.m_lblEntityType.Location = new System.Drawing.Point(6, 11);
            this.m_lblEntityType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_lblEntityType.Name = "lblEntityType";
            this.m_lblEntityType.Size = new System.Drawing.Size(63, 16);
            this.m_lblEntityType.TabIndex = 1;
            this.m_lblEntityType.Text = TS.Translate("Entity Type");
            // 
            // grpFilter
            // 
            this.m_grpFilter.Controls.Add(this.m_editFilter);
            this.m_grpFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grpFilter.Location = new System.Drawing.Point(0, 38);
            this.m_grpFilter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_grpFilter.Name = "grpFilter";
            this.m_grpFilter.Size = new System.Drawing.Size(711, 485);
            this.m_grpFilter.TabIndex = 2;
            this.m_grpFilter.Text = TS.Translate("Entity Filter");
            // 
            // m_editFilter
            // 
            this.m_editFilter.AutoScroll = true;
            this.m_editFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editFilter.Location = new System.Drawing.Point(2, 28);
            this.m_editFilter.Margin = new System.Windows.Forms.Padding(2);
            this.m_editFilter.Name = "m_editFilter";
            this.m_editFilter.AskAtRuntime = true;
            this.m_editFilter.Size = new System.Drawing.Size(707, 455);
            this.m_editFilter.TabIndex = 0;
            // 
            // m_cboEntityType
            // 
            this.m_cboEntityType.Location = new System.Drawing.Point(77, 7);
            this.m_cboEntityType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_cboEntityType.Name = "m_cboEntityType";
            this.m_cboEntityType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboEntityType.Size = new System.Drawing.Size(623, 22);
            this.m_cboEntityType.TabIndex = 3;
            this.m_cboEntityType.EditValueChanged += new System.EventHandler(this.m_cboEntityType_EditValueChanged);
            this.m_cboEntityType.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.m_cboEntityType_EditValueChanging);
            // 
            // m_tabControl
            // 
            this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControl.Location = new System.Drawing.Point(0, 0);
            this.m_tabControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedTabPage = this.m_tabEntity;
            this.m_tabControl.Size = new System.Drawing.Size(713, 553);
            this.m_tabControl.TabIndex = 1;
            this.m_tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_tabEntity,
            this.m_tabOptions});
            // 
            // m_tabEntity
            // 
            this.m_tabEntity.Controls.Add(this.xtraScrollableControl1);
            this.m_tabEntity.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_tabEntity.Name = "m_tabEntity";
            this.m_tabEntity.Size = new System.Drawing.Size(711, 523);
            this.m_tabEntity.Text = TS.Translate("Entity");
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.m_grpFilter);
            this.xtraScrollableControl1.Controls.Add(this.panelControl1);
            this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(711, 523);
            this.xtraScrollableControl1.TabIndex = 4;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.m_cboEntityType);
            this.panelControl1.Controls.Add(this.m_lblEntityType);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(711, 38);
            this.panelControl1.TabIndex = 1;
            // 
            // m_tabOptions
            // 
            this.m_tabOptions.Controls.Add(this.m_propertyGrid);
            this.m_tabOptions.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_tabOptions.Name = "m_tabOptions";
            this.m_tabOptions.Size = new System.Drawing.Size(711, 523);
            this.m_tabOptions.Text = TS.Translate("Options");
            // 
            // propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.DescriptionAlwaysVisible;
            this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyGrid.EnableContextMenu = true;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.m_propertyGrid.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(711, 523);
            this.m_propertyGrid.TabIndex = 0;
            // 
            // FilteredReportEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tabControl);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctlEditFilteredDataReport";
            this.Size = new System.Drawing.Size(713, 553);
            ((System.ComponentModel.ISupportInitialize)(this.m_grpFilter)).EndInit();
            this.m_grpFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_cboEntityType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
            this.m_tabControl.ResumeLayout(false);
            this.m_tabEntity.ResumeLayout(false);
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.m_tabOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
