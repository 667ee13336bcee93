/*
 * A WinForms editor for an alarm comms commissioning report. Setting DataSource binds the report
 * to the format and mapping combos through a BindingSource, and loads its AreaFilter into the
 * filter control. RefreshNested later writes the edited filter back to the report and shows the
 * report in the Options property grid. Changing the reporting format enables the mapping combo
 * only for CID.
 */
using System;

namespace App.Schematics
{
    public class CommissioningReportEditor : DevExpress.XtraEditors.XtraUserControl,
        IDataSourceEditor,
        IHighlightable
    {
        #region Local Variables

        /// <summary>
        /// The report being edited, or null when DataSource was set to anything else; the other
        /// methods read it.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Reports.AlarmCommsCommissioningReport _report;

        private System.ComponentModel.IContainer components = null;
        private SmartFilterControl m_editAreaFilter;
        private DevExpress.XtraEditors.LabelControl lblReportingFormat;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_editReportingFormat;
        private DevExpress.XtraEditors.LabelControl lblCIDMapping;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_editMapping;
        /// <summary>
        /// Format binds with OnPropertyChanged, so the report updates as soon as the combo changes;
        /// CIDMap uses the default update mode.
        /// </summary>
        private System.Windows.Forms.BindingSource AlarmCommsCommissioningReportBindingSource;
        private DevExpress.XtraTab.XtraTabControl m_tabControl;
        private DevExpress.XtraTab.XtraTabPage m_tabCommisioning;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraTab.XtraTabPage m_tabOptions;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraEditors.PanelControl panelControl1;


        #endregion
        #region Constructor
        public CommissioningReportEditor()
        {
            // Must run first, because the combos and filter control used below are created here.
            InitializeComponent();

            // The format combo gets a predicate that is true only for CID; the mapping combo's
            // predicate is always true.
            ActionHelpers.PopulateEnumItems<IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat>(this.m_editReportingFormat.Properties,
                t => t == IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat.CID);

            ActionHelpers.PopulateEnumItems<IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType>(this.m_editMapping.Properties,
                t => true);



            // Sets the filter control's target type to Area.
            this.m_editAreaFilter.TargetType = typeof(IXLAVO.Integriti.DbObjects.Area);
        }

        #endregion
        #region Object DataSource Handling

        /// <summary>
        /// Object that Editor is being loaded with
        /// </summary>
        public object DataSource
        {
            get { return this._report; }
            set
            {
                // Set new Context
                _report = value as IXLAVO.Integriti.DbObjects.Reports.AlarmCommsCommissioningReport;
                // Anything that is not an AlarmCommsCommissioningReport leaves _report null, and
                // SetPropertyDataSource then reads no AreaFilter.
                SetPropertyDataSource();

            }
        }


        public void RefreshNested()
        {
            // Without a report there is nothing to write the filter into, so this returns before
            // PushDataSourceOutwards can dereference null.
            if (this._report == null)
                return;
            // Any failure is rethrown as an ApplicationException with a translated message,
            // keeping the original exception as the inner one.
            try
            {
                PushDataSourceOutwards();
            }
            catch (Exception ex)
            {
                // Display Error
                throw new ApplicationException(IXLAVO.Util.TS.TranslateFS("There is an error or unsupported feature in your filter\r\n\r\nTry Writing it another way.\r\n\r\nDetail:\r\n{0}", ex.Message), ex);
            }
        }


        /// <summary>
        /// Functions extracted so bindings 
        /// can be updated once DataSource is 
        /// updated
        /// </summary>
        private void PushDataSourceOutwards()
        {
            // The filter is copied into the report before the grid is given it, so the grid shows
            // the current filter.
            this._report.AreaFilter = this.m_editAreaFilter.DataSource;
            this.m_propertyGrid.SelectedObject = this._report;

        }

        /// <summary>
        /// Functions extracted so bindings 
        /// can be updated once DataSource is 
        /// updated
        /// </summary>
        private void SetPropertyDataSource()
        {

            // With no report, the binding source gets the report type, so the bindings have a
            // schema but no values.
            this.AlarmCommsCommissioningReportBindingSource.DataSource = (object)this._report ?? typeof(IXLAVO.Integriti.DbObjects.Reports.AlarmCommsCommissioningReport);
            if (this._report != null)
                this.m_editAreaFilter.DataSource = this._report.AreaFilter;

        }



        /// <summary>
        /// These three always return a success value and check nothing.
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
        #endregion

        #region Resource Cleanup
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblReportingFormat = new DevExpress.XtraEditors.LabelControl();
            this.m_editReportingFormat = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.AlarmCommsCommissioningReportBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblCIDMapping = new DevExpress.XtraEditors.LabelControl();
            this.m_editMapping = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_editAreaFilter = new SmartFilterControl();
            this.m_tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.m_tabCommisioning = new DevExpress.XtraTab.XtraTabPage();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.m_tabOptions = new DevExpress.XtraTab.XtraTabPage();
            this.m_propertyGrid = new SearchablePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.m_editReportingFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlarmCommsCommissioningReportBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editMapping.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
            this.m_tabControl.SuspendLayout();
            this.m_tabCommisioning.SuspendLayout();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.m_tabOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblReportingFormat
            // 
            this.lblReportingFormat.Location = new System.Drawing.Point(7, 14);
            this.lblReportingFormat.Name = "lblReportingFormat";
            this.lblReportingFormat.Size = new System.Drawing.Size(84, 13);
            this.lblReportingFormat.TabIndex = 5;
            this.lblReportingFormat.Text = global::IXLAVO.Util.TS.Translate("Reporting Format");
            // 
            // m_editReportingFormat
            // 
            this.m_editReportingFormat.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.AlarmCommsCommissioningReportBindingSource, "Format", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.m_editReportingFormat.Location = new System.Drawing.Point(97, 11);
            this.m_editReportingFormat.Name = "m_editReportingFormat";
            this.m_editReportingFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editReportingFormat.Size = new System.Drawing.Size(389, 20);
            this.m_editReportingFormat.TabIndex = 4;
            this.m_editReportingFormat.EditValueChanged += new System.EventHandler(this.ReportingFormat_Changed);
            // 
            // AlarmCommsCommissioningReportBindingSource
            // 
            this.AlarmCommsCommissioningReportBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Reports.AlarmCommsCommissioningReport);
            // 
            // lblCIDMapping
            // 
            this.lblCIDMapping.Location = new System.Drawing.Point(51, 40);
            this.lblCIDMapping.Name = "lblCIDMapping";
            this.lblCIDMapping.Size = new System.Drawing.Size(40, 13);
            this.lblCIDMapping.TabIndex = 7;
            this.lblCIDMapping.Text = global::IXLAVO.Util.TS.Translate("Mapping");
            // 
            // m_editMapping
            // 
            this.m_editMapping.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.AlarmCommsCommissioningReportBindingSource, "CIDMap", true));
            this.m_editMapping.Location = new System.Drawing.Point(97, 37);
            this.m_editMapping.Name = "m_editMapping";
            this.m_editMapping.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editMapping.Size = new System.Drawing.Size(389, 20);
            this.m_editMapping.TabIndex = 6;
            // 
            // m_editAreaFilter
            // 
            this.m_editAreaFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editAreaFilter.Location = new System.Drawing.Point(0, 65);
            this.m_editAreaFilter.Name = "m_editAreaFilter";
            this.m_editAreaFilter.Size = new System.Drawing.Size(491, 279);
            this.m_editAreaFilter.TabIndex = 3;
            // 
            // m_tabControl
            // 
            this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControl.Location = new System.Drawing.Point(0, 0);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedTabPage = this.m_tabCommisioning;
            this.m_tabControl.Size = new System.Drawing.Size(493, 369);
            this.m_tabControl.TabIndex = 8;
            this.m_tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_tabCommisioning,
            this.m_tabOptions});
            // 
            // m_tabCommisioning
            // 
            this.m_tabCommisioning.Controls.Add(this.xtraScrollableControl1);
            this.m_tabCommisioning.Name = "m_tabCommisioning";
            this.m_tabCommisioning.Size = new System.Drawing.Size(491, 344);
            this.m_tabCommisioning.Text = global::IXLAVO.Util.TS.Translate("Commisioning");
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.m_editAreaFilter);
            this.xtraScrollableControl1.Controls.Add(this.panelControl1);
            this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(491, 344);
            this.xtraScrollableControl1.TabIndex = 9;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.m_editMapping);
            this.panelControl1.Controls.Add(this.lblCIDMapping);
            this.panelControl1.Controls.Add(this.m_editReportingFormat);
            this.panelControl1.Controls.Add(this.lblReportingFormat);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(491, 65);
            this.panelControl1.TabIndex = 8;
            // 
            // m_tabOptions
            // 
            this.m_tabOptions.Controls.Add(this.m_propertyGrid);
            this.m_tabOptions.Name = "m_tabOptions";
            this.m_tabOptions.Size = new System.Drawing.Size(491, 344);
            this.m_tabOptions.Text = global::IXLAVO.Util.TS.Translate("Options");
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Auto;
            this.m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyGrid.EditingValue = null;
            this.m_propertyGrid.EnableContextMenu = true;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(491, 344);
            this.m_propertyGrid.TabIndex = 0;
            // 
            // CommissioningReportEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tabControl);
            this.Name = "ctlEditComissioningReport";
            this.Size = new System.Drawing.Size(493, 369);
            ((System.ComponentModel.ISupportInitialize)(this.m_editReportingFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlarmCommsCommissioningReportBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editMapping.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
            this.m_tabControl.ResumeLayout(false);
            this.m_tabCommisioning.ResumeLayout(false);
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.m_tabOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Runs when the bound format combo's value changes.
        /// </summary>
        private void ReportingFormat_Changed(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.BaseEdit b = sender as DevExpress.XtraEditors.BaseEdit;
            // A null value or one of another type, such as when nothing is bound, leaves the
            // mapping combo's state unchanged.
            if (b == null || !(b.EditValue is IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat))
                return;
            this.m_editMapping.Enabled =
                (IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat)b.EditValue
                 == IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat.CID;

        }

    }
}
