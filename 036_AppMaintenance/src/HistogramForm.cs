/*
 * Shows an access event histogram for a database connection. The constructor keeps the provider,
 * fills the text box with the connection string and the drop-down with HistogramType descriptions,
 * then loads the panel. The Update button builds a new DriverConfiguration from the kept provider
 * and the current text box contents, then reloads with the selected grouping.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.ORM.Driver;
using System.Windows.Forms.DataVisualization.Charting;
using ReviewAnalysis;

namespace App.Maintenance
{
    public sealed class HistogramForm : Form
    {
        /// <summary>
        /// Kept from the constructor's configuration because no control edits it, so each refresh
        /// reuses it.
        /// </summary>
        private string provider;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private HistogramPanel histogramPanel;
        private System.Windows.Forms.Label lDateTime;
        private System.Windows.Forms.ComboBox cbGroupBy;
        private System.Windows.Forms.Button cRefresh;
        private System.Windows.Forms.TextBox tbSql;
        private System.Windows.Forms.Label lSql;

        public HistogramForm(DriverConfiguration configuration)
        {    
            // Required for Windows Form Designer support
            this.InitializeComponent();

            // Initialize form controls from the existing Driver object
            this.provider = configuration.Provider;
            this.tbSql.Text = configuration.ConnectionString;
            this.cbGroupBy.DataSource = 
              ChartHelper.GetEnumDescriptions(typeof(HistogramType));
            this.cbGroupBy.SelectedIndex = 0;             
            // The selected index is cast straight to HistogramType, so the drop-down order must
            // match the enum's numeric values.
            this.histogramPanel.LoadHistogram(new DriverConfiguration(
                this.provider, configuration.ConnectionString), (HistogramType) 
                cbGroupBy.SelectedIndex);
            this.histogramPanel.Reload();
            ComponentInitializer.Initialize(this);
        }  

        private void cRefresh_Click(object sender, System.EventArgs e)
        {
            this.histogramPanel.LoadHistogram(new DriverConfiguration(
                this.provider, this.tbSql.Text), (HistogramType) 
                cbGroupBy.SelectedIndex);
            this.histogramPanel.Reload();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    (components).Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box and panel are anchored to stretch with the form, while the drop-down,
        /// button and time label stay at the top right.
        /// </summary>
        private void InitializeComponent()
        {
            this.lDateTime = new System.Windows.Forms.Label();
            this.cbGroupBy = new System.Windows.Forms.ComboBox();
            this.cRefresh = new System.Windows.Forms.Button();
            this.tbSql = new System.Windows.Forms.TextBox();
            this.lSql = new System.Windows.Forms.Label();
            this.histogramPanel = new App.Maintenance.HistogramPanel();
            this.SuspendLayout();
            // 
            // lDateTime
            // 
            this.lDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lDateTime.AutoSize = true;
            this.lDateTime.Location = new System.Drawing.Point(659, 9);
            this.lDateTime.Name = "lDateTime";
            this.lDateTime.Size = new System.Drawing.Size(37, 13);
            this.lDateTime.TabIndex = 29;
            this.lDateTime.Text = IXLAVO.Util.TS.Translate("Time");
            // 
            // cbGroupBy
            // 
            this.cbGroupBy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbGroupBy.FormattingEnabled = true;
            this.cbGroupBy.Location = new System.Drawing.Point(662, 25);
            this.cbGroupBy.Name = "cbGroupBy";
            this.cbGroupBy.Size = new System.Drawing.Size(121, 21);
            this.cbGroupBy.TabIndex = 28;
            // 
            // cRefresh
            // 
            this.cRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cRefresh.Location = new System.Drawing.Point(789, 12);
            this.cRefresh.Name = "cRefresh";
            this.cRefresh.Size = new System.Drawing.Size(64, 41);
            this.cRefresh.TabIndex = 27;
            this.cRefresh.Text = IXLAVO.Util.TS.Translate("Update");
            this.cRefresh.UseVisualStyleBackColor = true;
            this.cRefresh.Click += new System.EventHandler(this.cRefresh_Click);
            // 
            // tbSql
            // 
            this.tbSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSql.Location = new System.Drawing.Point(15, 25);
            this.tbSql.Name = "tbSql";
            this.tbSql.Size = new System.Drawing.Size(544, 20);
            this.tbSql.TabIndex = 26;
            // 
            // lSql
            // 
            this.lSql.AutoSize = true;
            this.lSql.Location = new System.Drawing.Point(12, 9);
            this.lSql.Name = "lSql";
            this.lSql.Size = new System.Drawing.Size(113, 13);
            this.lSql.TabIndex = 25;
            this.lSql.Text = IXLAVO.Util.TS.Translate("SQL Query");
            // 
            // histogramPanel
            // 
            this.histogramPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.histogramPanel.Location = new System.Drawing.Point(2, 62);
            this.histogramPanel.Name = "histogramPanel";
            this.histogramPanel.Size = new System.Drawing.Size(901, 435);
            this.histogramPanel.TabIndex = 0;     
            // 
            // HistogramForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(915, 509);
            this.Controls.Add(this.lDateTime);
            this.Controls.Add(this.cbGroupBy);
            this.Controls.Add(this.cRefresh);
            this.Controls.Add(this.tbSql);
            this.Controls.Add(this.lSql);
            this.Controls.Add(this.histogramPanel);
            this.Name = "HistogramForm";
            this.ShowIcon = false;
            this.Text = IXLAVO.Util.TS.Translate("Access Event Histogram");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
