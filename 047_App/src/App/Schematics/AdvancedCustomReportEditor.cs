/*
 * Provides a design-time editor for an AdvancedCustomReport, with two property grids and a button
 * that opens a code editing dialog. Assigning DataSource loads the report into the Options grid
 * and a settings object derived by ReportHelper into the Configuration grid. RefreshNested and an
 * accepted dialog both write the settings grid's object back into the report through ReportHelper.
 * After a code edit, the settings grid is rebuilt from the updated report.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using IXLAVO.Integriti.Reports;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Control to allow editing of advanced custom reports during design-time
    /// </summary>
    public class AdvancedCustomReportEditor : DevExpress.XtraEditors.XtraUserControl, IDataSourceEditor, IHighlightable
    {
        #region Public Methods

        /// <summary>
        /// Holds the report being edited; it is null whenever the assigned DataSource was not an
        /// AdvancedCustomReport.
        /// </summary>
        private AdvancedCustomReport _DataSource;
        private IContainer components;
        private SimpleButton btnEditReport;
        private SearchablePropertyGrid pgSettings;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageConfiguration;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageOptions;
        private SearchablePropertyGrid pgOptions;
        private PanelControl panelControl1;

        public AdvancedCustomReportEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the datasource for the control
        /// </summary>
        public object DataSource
        {
            get
            {
                return _DataSource;
            }

            set
            {
                // The as cast turns any other type into null, and UpdateDataSource then returns
                // early, so the grids keep showing whatever was loaded before.
                _DataSource = value as AdvancedCustomReport;
                UpdateDataSource();
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// pass datasource to internal controls
        /// </summary>
        private void UpdateDataSource()
        {
            if (_DataSource == null)
            {
                return;
            }

            // The Options tab edits the report object itself, while the Configuration tab edits a
            // separate object built from the report's settings.
            pgOptions.SelectedObject = _DataSource;

            pgSettings.SelectedObject = ReportHelper.GetCustomReportSettings(_DataSource);
        }

        /// <summary>
        /// Sends back the datasource after editing the grid
        /// </summary>
        public void RefreshNested()
        {
            if (_DataSource == null)
            {
                return;
            }
            // Settings edits made in the Configuration grid reach the report through this call.
            ReportHelper.UpdateCustomReportSettings(_DataSource, pgSettings.SelectedObject);
        }

        private void btnEditReport_Click(object sender, EventArgs e)
        {
            // The dialog is created from the current report and is disposed when the using block
            // ends; choosing Cancel leaves the report and both grids unchanged.
            using (CodeSnippetEditorForm frm = new CodeSnippetEditorForm(_DataSource))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // update the settings from the grid
                    ReportHelper.UpdateCustomReportSettings(_DataSource, pgSettings.SelectedObject);

                    // update the custom report
                    _DataSource.Code = frm.SourceCode;
                    _DataSource.Usings = frm.Usings;
                    _DataSource.ReferencedAssemblies = frm.ReferencedAssemblies;
                    // ResultObj is reset to an empty string whenever new code is accepted.
                    _DataSource.ResultObj = "";
                    _DataSource.EncryptionMode = frm.EncryptionMode;

                    // The settings grid is reloaded after the code is replaced, so it shows
                    // settings derived from the new code rather than the old grid object.
                    pgSettings.SelectedObject = ReportHelper.GetCustomReportSettings(_DataSource);
                }
            }
        }

        /// <summary>
        /// This method and the two below return fixed values whatever the report's state.
        /// </summary>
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

        /// <summary>
        /// Clean Up
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnEditReport = new DevExpress.XtraEditors.SimpleButton();
            this.pgSettings = new SearchablePropertyGrid();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageConfiguration = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageOptions = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.pgOptions = new SearchablePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPageConfiguration.SuspendLayout();
            this.xtraTabPageOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnEditReport
            // 
            this.btnEditReport.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnEditReport.Location = new System.Drawing.Point(539, 2);
            this.btnEditReport.Margin = new System.Windows.Forms.Padding(4);
            this.btnEditReport.Name = "btnEditReport";
            this.btnEditReport.Size = new System.Drawing.Size(293, 37);
            this.btnEditReport.TabIndex = 8;
            this.btnEditReport.Text = TS.Translate("Edit Report ...");
            this.btnEditReport.Click += new System.EventHandler(this.btnEditReport_Click);
            // 
            // pgSettings
            // 
            this.pgSettings.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Assigned;
            this.pgSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgSettings.EnableContextMenu = false;
            this.pgSettings.Location = new System.Drawing.Point(0, 0);
            this.pgSettings.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.pgSettings.MultiSelectEditMode = false;
            this.pgSettings.Name = "pgSettings";
            this.pgSettings.ShowRootCategories = true;
            this.pgSettings.Size = new System.Drawing.Size(832, 715);
            this.pgSettings.TabIndex = 9;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPageConfiguration;
            this.xtraTabControl1.Size = new System.Drawing.Size(834, 750);
            this.xtraTabControl1.TabIndex = 10;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageConfiguration,
            this.xtraTabPageOptions});
            // 
            // xtraTabPageConfiguration
            // 
            this.xtraTabPageConfiguration.Controls.Add(this.pgSettings);
            this.xtraTabPageConfiguration.Name = "xtraTabPageConfiguration";
            this.xtraTabPageConfiguration.Size = new System.Drawing.Size(832, 715);
            this.xtraTabPageConfiguration.Text = TS.Translate("Configuration");
            // 
            // xtraTabPageOptions
            // 
            this.xtraTabPageOptions.Controls.Add(this.pgOptions);
            this.xtraTabPageOptions.Name = "xtraTabPageOptions";
            this.xtraTabPageOptions.Size = new System.Drawing.Size(832, 715);
            this.xtraTabPageOptions.Text = TS.Translate("Options");
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnEditReport);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 709);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(834, 41);
            this.panelControl1.TabIndex = 11;
            // 
            // pgOptions
            // 
            this.pgOptions.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Assigned;
            this.pgOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgOptions.EnableContextMenu = true;
            this.pgOptions.Location = new System.Drawing.Point(0, 0);
            this.pgOptions.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pgOptions.MultiSelectEditMode = false;
            this.pgOptions.Name = "pgOptions";
            this.pgOptions.ShowRootCategories = true;
            this.pgOptions.Size = new System.Drawing.Size(832, 715);
            this.pgOptions.TabIndex = 0;
            // 
            // ctlEditAdvancedCustomReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.xtraTabControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlEditAdvancedCustomReport";
            this.Size = new System.Drawing.Size(834, 750);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPageConfiguration.ResumeLayout(false);
            this.xtraTabPageOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
