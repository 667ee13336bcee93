namespace App.Schematics
{
    partial class MusterReportEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.m_tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.pageAreaFilter = new DevExpress.XtraTab.XtraTabPage();
            this.m_editAreaFilter = new SmartFilterControl();
            this.lblAreaFilterDescript = new DevExpress.XtraEditors.LabelControl();
            this.pageMusterAreaFilter = new DevExpress.XtraTab.XtraTabPage();
            this.m_editMusterAreasFilter = new SmartFilterControl();
            this.lblMusterAreasDescript = new DevExpress.XtraEditors.LabelControl();
            this.pageMusterLocationFilter = new DevExpress.XtraTab.XtraTabPage();
            this.m_editMusterLocationsFilter = new SmartFilterControl();
            this.lblMusterLocationsDescript = new DevExpress.XtraEditors.LabelControl();
            this.pageOptions = new DevExpress.XtraTab.XtraTabPage();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.pageLocationFilter = new DevExpress.XtraTab.XtraTabPage();
            this.m_editLocationFilter = new SmartFilterControl();
            this.lblLocationFilterDescript = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
            this.m_tabControl.SuspendLayout();
            this.pageAreaFilter.SuspendLayout();
            this.pageMusterAreaFilter.SuspendLayout();
            this.pageMusterLocationFilter.SuspendLayout();
            this.pageOptions.SuspendLayout();
            this.pageLocationFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControl.Location = new System.Drawing.Point(0, 0);
            this.m_tabControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedTabPage = this.pageAreaFilter;
            this.m_tabControl.Size = new System.Drawing.Size(843, 563);
            this.m_tabControl.TabIndex = 1;
            this.m_tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageAreaFilter,
            this.pageLocationFilter,
            this.pageMusterAreaFilter,
            this.pageMusterLocationFilter,
            this.pageOptions});
            // 
            // pageAreaFilter
            // 
            this.pageAreaFilter.Controls.Add(this.m_editAreaFilter);
            this.pageAreaFilter.Controls.Add(this.lblAreaFilterDescript);
            this.pageAreaFilter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pageAreaFilter.Name = "pageAreaFilter";
            this.pageAreaFilter.Size = new System.Drawing.Size(841, 527);
            this.pageAreaFilter.Text = IXLAVO.Util.TS.Translate("Area Filter");
            // 
            // m_editAreaFilter
            // 
            this.m_editAreaFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editAreaFilter.Location = new System.Drawing.Point(0, 27);
            this.m_editAreaFilter.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_editAreaFilter.Name = "m_editAreaFilter";
            this.m_editAreaFilter.Size = new System.Drawing.Size(841, 500);
            this.m_editAreaFilter.TabIndex = 2;
            // 
            // lblAreaFilterDescript
            // 
            this.lblAreaFilterDescript.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAreaFilterDescript.Location = new System.Drawing.Point(0, 0);
            this.lblAreaFilterDescript.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblAreaFilterDescript.Name = "lblAreaFilterDescript";
            this.lblAreaFilterDescript.Padding = new System.Windows.Forms.Padding(12, 4, 12, 4);
            this.lblAreaFilterDescript.Size = new System.Drawing.Size(456, 27);
            this.lblAreaFilterDescript.TabIndex = 3;
            this.lblAreaFilterDescript.Text = IXLAVO.Util.TS.Translate("Specify All Areas which will be included in this Muster Report");
            // 
            // pageMusterAreaFilter
            // 
            this.pageMusterAreaFilter.Controls.Add(this.m_editMusterAreasFilter);
            this.pageMusterAreaFilter.Controls.Add(this.lblMusterAreasDescript);
            this.pageMusterAreaFilter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pageMusterAreaFilter.Name = "pageMusterAreaFilter";
            this.pageMusterAreaFilter.Size = new System.Drawing.Size(841, 527);
            this.pageMusterAreaFilter.Text = IXLAVO.Util.TS.Translate("Muster Areas Filter");
            // 
            // m_editMusterAreasFilter
            // 
            this.m_editMusterAreasFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editMusterAreasFilter.Location = new System.Drawing.Point(0, 27);
            this.m_editMusterAreasFilter.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_editMusterAreasFilter.Name = "m_editMusterAreasFilter";
            this.m_editMusterAreasFilter.Size = new System.Drawing.Size(841, 500);
            this.m_editMusterAreasFilter.TabIndex = 2;
            // 
            // lblMusterAreasDescript
            // 
            this.lblMusterAreasDescript.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMusterAreasDescript.Location = new System.Drawing.Point(0, 0);
            this.lblMusterAreasDescript.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblMusterAreasDescript.Name = "lblMusterAreasDescript";
            this.lblMusterAreasDescript.Padding = new System.Windows.Forms.Padding(12, 4, 12, 4);
            this.lblMusterAreasDescript.Size = new System.Drawing.Size(441, 27);
            this.lblMusterAreasDescript.TabIndex = 4;
            this.lblMusterAreasDescript.Text = IXLAVO.Util.TS.Translate("Specify the Areas which are considered to be Muster Points");
            // 
            // pageMusterLocationFilter
            // 
            this.pageMusterLocationFilter.Controls.Add(this.m_editMusterLocationsFilter);
            this.pageMusterLocationFilter.Controls.Add(this.lblMusterLocationsDescript);
            this.pageMusterLocationFilter.Margin = new System.Windows.Forms.Padding(4);
            this.pageMusterLocationFilter.Name = "pageMusterLocationFilter";
            this.pageMusterLocationFilter.Size = new System.Drawing.Size(841, 527);
            this.pageMusterLocationFilter.Text = IXLAVO.Util.TS.Translate("Muster Location Filter");
            // 
            // m_editMusterLocationsFilter
            // 
            this.m_editMusterLocationsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editMusterLocationsFilter.Location = new System.Drawing.Point(0, 27);
            this.m_editMusterLocationsFilter.Margin = new System.Windows.Forms.Padding(6);
            this.m_editMusterLocationsFilter.Name = "m_editMusterLocationsFilter";
            this.m_editMusterLocationsFilter.Size = new System.Drawing.Size(841, 500);
            this.m_editMusterLocationsFilter.TabIndex = 5;
            // 
            // lblMusterLocationsDescript
            // 
            this.lblMusterLocationsDescript.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMusterLocationsDescript.Location = new System.Drawing.Point(0, 0);
            this.lblMusterLocationsDescript.Margin = new System.Windows.Forms.Padding(4);
            this.lblMusterLocationsDescript.Name = "lblMusterLocationsDescript";
            this.lblMusterLocationsDescript.Padding = new System.Windows.Forms.Padding(12, 4, 12, 4);
            this.lblMusterLocationsDescript.Size = new System.Drawing.Size(467, 27);
            this.lblMusterLocationsDescript.TabIndex = 6;
            this.lblMusterLocationsDescript.Text = IXLAVO.Util.TS.Translate("Specify the Locations which are considered to be Muster Points");
            // 
            // pageOptions
            // 
            this.pageOptions.Controls.Add(this.m_propertyGrid);
            this.pageOptions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pageOptions.Name = "pageOptions";
            this.pageOptions.Size = new System.Drawing.Size(841, 527);
            this.pageOptions.Text = IXLAVO.Util.TS.Translate("Options");
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Regular;
            this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyGrid.EditingValue = null;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.m_propertyGrid.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(841, 527);
            this.m_propertyGrid.TabIndex = 0;
            // 
            // pageLocationFilter
            // 
            this.pageLocationFilter.Controls.Add(this.m_editLocationFilter);
            this.pageLocationFilter.Controls.Add(this.lblLocationFilterDescript);
            this.pageLocationFilter.Margin = new System.Windows.Forms.Padding(4);
            this.pageLocationFilter.Name = "pageLocationFilter";
            this.pageLocationFilter.Size = new System.Drawing.Size(841, 527);
            this.pageLocationFilter.Text = IXLAVO.Util.TS.Translate("Location Filter");
            // 
            // m_editLocationFilter
            // 
            this.m_editLocationFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editLocationFilter.Location = new System.Drawing.Point(0, 27);
            this.m_editLocationFilter.Margin = new System.Windows.Forms.Padding(6);
            this.m_editLocationFilter.Name = "m_editLocationFilter";
            this.m_editLocationFilter.Size = new System.Drawing.Size(841, 500);
            this.m_editLocationFilter.TabIndex = 4;
            // 
            // lblLocationFilterDescript
            // 
            this.lblLocationFilterDescript.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLocationFilterDescript.Location = new System.Drawing.Point(0, 0);
            this.lblLocationFilterDescript.Margin = new System.Windows.Forms.Padding(4);
            this.lblLocationFilterDescript.Name = "lblLocationFilterDescript";
            this.lblLocationFilterDescript.Padding = new System.Windows.Forms.Padding(12, 4, 12, 4);
            this.lblLocationFilterDescript.Size = new System.Drawing.Size(482, 27);
            this.lblLocationFilterDescript.TabIndex = 5;
            this.lblLocationFilterDescript.Text = IXLAVO.Util.TS.Translate("Specify All Locations which will be included in this Muster Report");
            // 
            // ctlEditMusterReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tabControl);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ctlEditMusterReport";
            this.Size = new System.Drawing.Size(843, 563);
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
            this.m_tabControl.ResumeLayout(false);
            this.pageAreaFilter.ResumeLayout(false);
            this.pageAreaFilter.PerformLayout();
            this.pageMusterAreaFilter.ResumeLayout(false);
            this.pageMusterAreaFilter.PerformLayout();
            this.pageMusterLocationFilter.ResumeLayout(false);
            this.pageMusterLocationFilter.PerformLayout();
            this.pageOptions.ResumeLayout(false);
            this.pageLocationFilter.ResumeLayout(false);
            this.pageLocationFilter.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl m_tabControl;
        private DevExpress.XtraTab.XtraTabPage pageAreaFilter;
        private SmartFilterControl m_editAreaFilter;
        private DevExpress.XtraEditors.LabelControl lblAreaFilterDescript;
        private DevExpress.XtraTab.XtraTabPage pageOptions;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraTab.XtraTabPage pageLocationFilter;
        private SmartFilterControl m_editLocationFilter;
        private DevExpress.XtraEditors.LabelControl lblLocationFilterDescript;
        private DevExpress.XtraTab.XtraTabPage pageMusterAreaFilter;
        private SmartFilterControl m_editMusterAreasFilter;
        private DevExpress.XtraEditors.LabelControl lblMusterAreasDescript;
        private DevExpress.XtraTab.XtraTabPage pageMusterLocationFilter;
        private SmartFilterControl m_editMusterLocationsFilter;
        private DevExpress.XtraEditors.LabelControl lblMusterLocationsDescript;
    }
}
