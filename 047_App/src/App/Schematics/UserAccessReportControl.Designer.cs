using System;
using System.Windows.Forms;
using DevExpress.XtraTab;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.UI;
using IXLAVO.Util;
namespace App.Schematics
{
    public class UserAccessReportControl : DevExpress.XtraEditors.XtraUserControl, IDataSourceEditor, IHighlightable
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl m_tabControl;
        private DevExpress.XtraTab.XtraTabPage pageOptions;
        private XtraTabPage pageUsers;
        private SmartFilterControl m_editUserFilter;
        private XtraTabPage pageDoors;
        private SmartFilterControl m_editDoorFilter;
        private XtraTabPage pageLifts;
        private SmartFilterControl m_editLiftFilter;
        private XtraTabPage pageFloors;
        private SmartFilterControl m_editFloorsFilter;
        private XtraTabPage pageArmAreas;
        private SmartFilterControl m_editOnAreasFilter;
        private XtraTabPage pageDisarmAreas;
        private SmartFilterControl m_editOffAreasFilter;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraEditors.GroupControl grpReviewPeriod;
        private ReviewPeriodFilterControl m_editReviewPeriod;

        private IXLAVO.Integriti.DbObjects.Reports.UserAccessReport m_report = null;

        public UserAccessReportControl()
        {
            InitializeComponent();
            m_editUserFilter.TargetType = typeof(User);
            m_editDoorFilter.TargetType = typeof(Door);
            m_editLiftFilter.TargetType = typeof(LiftCar);
            m_editFloorsFilter.TargetType = typeof(LiftFloor);
            m_editOnAreasFilter.TargetType = typeof(Area);
            m_editOffAreasFilter.TargetType = typeof(Area);
        }

        private void PopulateReportFilters()
        {
            m_report.ReviewPeriod = m_editReviewPeriod.DataSource;
            m_report.UserFilter = this.m_editUserFilter.DataSource;
            m_report.DoorFilter = this.m_editDoorFilter.DataSource;
            m_report.LiftCarFilter = this.m_editLiftFilter.DataSource;
            m_report.LiftFloorFilter = this.m_editFloorsFilter.DataSource;
            m_report.ArmAreaFilter = this.m_editOnAreasFilter.DataSource;
            m_report.DisarmAreaFilter = this.m_editOffAreasFilter.DataSource;
        }

        public void RefreshNested()
        {
            if (m_report == null) return;
            try
            {
                PopulateReportFilters();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(TS.TranslateFS("There is an error or unsupported feature in your filter\r\n\r\nTry Writing it another way.\r\n\r\nDetail:\r\n{0}", ex.Message), ex);
            }
        }

        public ValidationOutcome GetLayoutOptions()
        {
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }

        private void PopulateGUIFromObject()
        {
            m_editReviewPeriod.DataSource = m_report.ReviewPeriod;
            m_editUserFilter.DataSource = m_report.UserFilter;
            m_editDoorFilter.DataSource = m_report.DoorFilter;
            m_editLiftFilter.DataSource = m_report.LiftCarFilter;
            m_editFloorsFilter.DataSource = m_report.LiftFloorFilter;
            m_editOnAreasFilter.DataSource = m_report.ArmAreaFilter;
            m_editOffAreasFilter.DataSource = m_report.DisarmAreaFilter;

            m_propertyGrid.SelectedObject = m_report;
        }

        public object DataSource
        {
            get
            {
                return m_report;
            }
            set
            {
                m_report = value as UserAccessReport;
                if (m_report == null) { m_propertyGrid.SelectedObject = null; return; }
                PopulateGUIFromObject();
            }
        }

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
            this.pageOptions = new DevExpress.XtraTab.XtraTabPage();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.grpReviewPeriod = new DevExpress.XtraEditors.GroupControl();
            this.m_editReviewPeriod = new ReviewPeriodFilterControl();
            this.pageUsers = new DevExpress.XtraTab.XtraTabPage();
            this.m_editUserFilter = new SmartFilterControl();
            this.pageDoors = new DevExpress.XtraTab.XtraTabPage();
            this.m_editDoorFilter = new SmartFilterControl();
            this.pageLifts = new DevExpress.XtraTab.XtraTabPage();
            this.m_editLiftFilter = new SmartFilterControl();
            this.pageFloors = new DevExpress.XtraTab.XtraTabPage();
            this.m_editFloorsFilter = new SmartFilterControl();
            this.pageArmAreas = new DevExpress.XtraTab.XtraTabPage();
            this.m_editOnAreasFilter = new SmartFilterControl();
            this.pageDisarmAreas = new DevExpress.XtraTab.XtraTabPage();
            this.m_editOffAreasFilter = new SmartFilterControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
            this.m_tabControl.SuspendLayout();
            this.pageOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpReviewPeriod)).BeginInit();
            this.grpReviewPeriod.SuspendLayout();
            this.pageUsers.SuspendLayout();
            this.pageDoors.SuspendLayout();
            this.pageLifts.SuspendLayout();
            this.pageFloors.SuspendLayout();
            this.pageArmAreas.SuspendLayout();
            this.pageDisarmAreas.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControl.Location = new System.Drawing.Point(0, 0);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedTabPage = this.pageOptions;
            this.m_tabControl.Size = new System.Drawing.Size(638, 404);
            this.m_tabControl.TabIndex = 0;
            this.m_tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageOptions,
            this.pageUsers,
            this.pageDoors,
            this.pageLifts,
            this.pageFloors,
            this.pageArmAreas,
            this.pageDisarmAreas});
            // 
            // pageOptions
            // 
            this.pageOptions.Controls.Add(this.m_propertyGrid);
            this.pageOptions.Controls.Add(this.grpReviewPeriod);
            this.pageOptions.Name = "pageOptions";
            this.pageOptions.Size = new System.Drawing.Size(632, 376);
            this.pageOptions.Text = TS.Translate("Options");
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.PropertyView;
            this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 123);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            m_propertyGrid.SelectedObject = null;
            m_propertyGrid.SelectedObjects = new object[0];
            m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(632, 253);
            this.m_propertyGrid.TabIndex = 0;
            // 
            // grpReviewPeriod
            // 
            this.grpReviewPeriod.Controls.Add(this.m_editReviewPeriod);
            this.grpReviewPeriod.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpReviewPeriod.Location = new System.Drawing.Point(0, 0);
            this.grpReviewPeriod.Name = "grpReviewPeriod";
            this.grpReviewPeriod.Size = new System.Drawing.Size(632, 123);
            this.grpReviewPeriod.TabIndex = 19;
            this.grpReviewPeriod.Text = TS.Translate("Review Period");
            // 
            // m_editReviewPeriod
            // 
            this.m_editReviewPeriod.AutoScroll = true;
            this.m_editReviewPeriod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editReviewPeriod.Location = new System.Drawing.Point(2, 20);
            this.m_editReviewPeriod.Name = "m_editReviewPeriod";
            this.m_editReviewPeriod.Size = new System.Drawing.Size(628, 101);
            this.m_editReviewPeriod.TabIndex = 17;
            // 
            // pageUsers
            // 
            this.pageUsers.Controls.Add(this.m_editUserFilter);
            this.pageUsers.Name = "pageUsers";
            this.pageUsers.Size = new System.Drawing.Size(632, 376);
            this.pageUsers.Text = TS.Translate("User Filter");
            // 
            // m_editUserFilter
            // 
            this.m_editUserFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editUserFilter.Location = new System.Drawing.Point(0, 0);
            this.m_editUserFilter.Name = "m_editUserFilter";
            this.m_editUserFilter.Size = new System.Drawing.Size(632, 376);
            this.m_editUserFilter.TabIndex = 0;
            // 
            // pageDoors
            // 
            this.pageDoors.Controls.Add(this.m_editDoorFilter);
            this.pageDoors.Name = "pageDoors";
            this.pageDoors.Size = new System.Drawing.Size(632, 376);
            this.pageDoors.Text = TS.Translate("Doors");
            // 
            // m_editDoorFilter
            // 
            this.m_editDoorFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editDoorFilter.Location = new System.Drawing.Point(0, 0);
            this.m_editDoorFilter.Name = "m_editDoorFilter";
            this.m_editDoorFilter.Size = new System.Drawing.Size(632, 376);
            this.m_editDoorFilter.TabIndex = 1;
            // 
            // pageLifts
            // 
            this.pageLifts.Controls.Add(this.m_editLiftFilter);
            this.pageLifts.Name = "pageLifts";
            this.pageLifts.Size = new System.Drawing.Size(632, 376);
            this.pageLifts.Text = TS.Translate("Lifts");
            // 
            // m_editLiftFilter
            // 
            this.m_editLiftFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editLiftFilter.Location = new System.Drawing.Point(0, 0);
            this.m_editLiftFilter.Name = "m_editLiftFilter";
            this.m_editLiftFilter.Size = new System.Drawing.Size(632, 376);
            this.m_editLiftFilter.TabIndex = 2;
            // 
            // pageFloors
            // 
            this.pageFloors.Controls.Add(this.m_editFloorsFilter);
            this.pageFloors.Name = "pageFloors";
            this.pageFloors.Size = new System.Drawing.Size(632, 376);
            this.pageFloors.Text = TS.Translate("Floors");
            // 
            // m_editFloorsFilter
            // 
            this.m_editFloorsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editFloorsFilter.Location = new System.Drawing.Point(0, 0);
            this.m_editFloorsFilter.Name = "m_editFloorsFilter";
            this.m_editFloorsFilter.Size = new System.Drawing.Size(632, 376);
            this.m_editFloorsFilter.TabIndex = 2;
            // 
            // pageArmAreas
            // 
            this.pageArmAreas.Controls.Add(this.m_editOnAreasFilter);
            this.pageArmAreas.Name = "pageArmAreas";
            this.pageArmAreas.Size = new System.Drawing.Size(632, 376);
            this.pageArmAreas.Text = TS.Translate("Arm Areas");
            // 
            // m_editOnAreasFilter
            // 
            this.m_editOnAreasFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editOnAreasFilter.Location = new System.Drawing.Point(0, 0);
            this.m_editOnAreasFilter.Name = "m_editOnAreasFilter";
            this.m_editOnAreasFilter.Size = new System.Drawing.Size(632, 376);
            this.m_editOnAreasFilter.TabIndex = 2;
            // 
            // pageDisarmAreas
            // 
            this.pageDisarmAreas.Controls.Add(this.m_editOffAreasFilter);
            this.pageDisarmAreas.Name = "pageDisarmAreas";
            this.pageDisarmAreas.Size = new System.Drawing.Size(632, 376);
            this.pageDisarmAreas.Text = TS.Translate("Disarm Areas");
            // 
            // m_editOffAreasFilter
            // 
            this.m_editOffAreasFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editOffAreasFilter.Location = new System.Drawing.Point(0, 0);
            this.m_editOffAreasFilter.Name = "m_editOffAreasFilter";
            this.m_editOffAreasFilter.Size = new System.Drawing.Size(632, 376);
            this.m_editOffAreasFilter.TabIndex = 2;
            // 
            // ctlEditUserAccessReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tabControl);
            this.Name = "ctlEditUserAccessReport";
            this.Size = new System.Drawing.Size(638, 404);
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
            this.m_tabControl.ResumeLayout(false);
            this.pageOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpReviewPeriod)).EndInit();
            this.grpReviewPeriod.ResumeLayout(false);
            this.pageUsers.ResumeLayout(false);
            this.pageDoors.ResumeLayout(false);
            this.pageLifts.ResumeLayout(false);
            this.pageFloors.ResumeLayout(false);
            this.pageArmAreas.ResumeLayout(false);
            this.pageDisarmAreas.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
