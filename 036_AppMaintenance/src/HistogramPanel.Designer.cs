namespace App.Maintenance {
    partial class HistogramPanel {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            this.m_lblTotalTransactions = new System.Windows.Forms.Label();
            this.m_lblTimeSpanLabel = new System.Windows.Forms.Label();
            this.m_StatusLabel = new System.Windows.Forms.Label();
            this.buttonResetRange = new System.Windows.Forms.Button();
            this.m_lblBinSizeValue = new System.Windows.Forms.Label();
            this.m_lblTimeSpanValue = new System.Windows.Forms.Label();
            this.m_lblTimeSpan = new System.Windows.Forms.Label();
            this.m_lblToDate = new System.Windows.Forms.Label();
            this.m_toDate = new System.Windows.Forms.DateTimePicker();
            this.m_lblPerArmValue = new System.Windows.Forms.Label();
            this.m_lblPerArm = new System.Windows.Forms.Label();
            this.m_lbl1Arm = new System.Windows.Forms.Label();
            this.m_fromDate = new System.Windows.Forms.DateTimePicker();
            this.m_trbBinSize = new System.Windows.Forms.TrackBar();
            this.m_cHistogram = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.m_buttonReload = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_trbBinSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cHistogram)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblTotalTransactions
            // 
            this.m_lblTotalTransactions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblTotalTransactions.AutoSize = true;
            this.m_lblTotalTransactions.Location = new System.Drawing.Point(509, 426);
            this.m_lblTotalTransactions.Name = "m_lblTotalTransactions";
            this.m_lblTotalTransactions.Size = new System.Drawing.Size(37, 13);
            this.m_lblTotalTransactions.TabIndex = 38;
            this.m_lblTotalTransactions.Text = IXLAVO.Util.TS.Translate("label1");
            // 
            // m_lblTimeSpanLabel
            // 
            this.m_lblTimeSpanLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblTimeSpanLabel.AutoSize = true;
            this.m_lblTimeSpanLabel.Location = new System.Drawing.Point(438, 426);
            this.m_lblTimeSpanLabel.Name = "m_lblTimeSpanLabel";
            this.m_lblTimeSpanLabel.Size = new System.Drawing.Size(50, 13);
            this.m_lblTimeSpanLabel.TabIndex = 37;
            this.m_lblTimeSpanLabel.Text = IXLAVO.Util.TS.Translate("Duration:");
            // 
            // m_StatusLabel
            // 
            this.m_StatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_StatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_StatusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_StatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_StatusLabel.Location = new System.Drawing.Point(283, 157);
            this.m_StatusLabel.Name = "m_StatusLabel";
            this.m_StatusLabel.Size = new System.Drawing.Size(262, 77);
            this.m_StatusLabel.TabIndex = 36;
            this.m_StatusLabel.Text = IXLAVO.Util.TS.Translate("Loading...");
            this.m_StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_StatusLabel.Visible = false;
            // 
            // buttonResetRange
            // 
            this.buttonResetRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonResetRange.Location = new System.Drawing.Point(737, 449);
            this.buttonResetRange.Name = "buttonResetRange";
            this.buttonResetRange.Size = new System.Drawing.Size(80, 22);
            this.buttonResetRange.TabIndex = 35;
            this.buttonResetRange.Text = IXLAVO.Util.TS.Translate("Reset Range");
            this.buttonResetRange.UseVisualStyleBackColor = true;
            this.buttonResetRange.Click += new System.EventHandler(this.buttonResetRange_Click);
            // 
            // m_lblBinSizeValue
            // 
            this.m_lblBinSizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblBinSizeValue.AutoSize = true;
            this.m_lblBinSizeValue.Location = new System.Drawing.Point(191, 430);
            this.m_lblBinSizeValue.Name = "m_lblBinSizeValue";
            this.m_lblBinSizeValue.Size = new System.Drawing.Size(72, 13);
            this.m_lblBinSizeValue.TabIndex = 34;
            this.m_lblBinSizeValue.Text = IXLAVO.Util.TS.Translate("Ties every XXs");
            // 
            // m_lblTimeSpanValue
            // 
            this.m_lblTimeSpanValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblTimeSpanValue.AutoSize = true;
            this.m_lblTimeSpanValue.Location = new System.Drawing.Point(509, 462);
            this.m_lblTimeSpanValue.Name = "m_lblTimeSpanValue";
            this.m_lblTimeSpanValue.Size = new System.Drawing.Size(38, 13);
            this.m_lblTimeSpanValue.TabIndex = 33;
            this.m_lblTimeSpanValue.Text = IXLAVO.Util.TS.Translate("label4");
            // 
            // m_lblTimeSpan
            // 
            this.m_lblTimeSpan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblTimeSpan.AutoSize = true;
            this.m_lblTimeSpan.Location = new System.Drawing.Point(438, 462);
            this.m_lblTimeSpan.Name = "m_lblTimeSpan";
            this.m_lblTimeSpan.Size = new System.Drawing.Size(65, 13);
            this.m_lblTimeSpan.TabIndex = 32;
            this.m_lblTimeSpan.Text = IXLAVO.Util.TS.Translate("Time Length");
            // 
            // m_lblToDate
            // 
            this.m_lblToDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblToDate.AutoSize = true;
            this.m_lblToDate.Location = new System.Drawing.Point(566, 430);
            this.m_lblToDate.Name = "m_lblToDate";
            this.m_lblToDate.Size = new System.Drawing.Size(89, 13);
            this.m_lblToDate.TabIndex = 31;
            this.m_lblToDate.Text = IXLAVO.Util.TS.Translate("");
            // 
            // m_toDate
            // 
            this.m_toDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_toDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_toDate.CustomFormat = "ddd, dd MM, yyyy - HH:mm:ss";
            this.m_toDate.Location = new System.Drawing.Point(569, 449);
            this.m_toDate.Name = "m_toDate";
            this.m_toDate.Size = new System.Drawing.Size(153, 20);
            this.m_toDate.TabIndex = 30;
            // 
            // m_lblPerArmValue
            // 
            this.m_lblPerArmValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblPerArmValue.AutoSize = true;
            this.m_lblPerArmValue.Location = new System.Drawing.Point(509, 443);
            this.m_lblPerArmValue.Name = "m_lblPerArmValue";
            this.m_lblPerArmValue.Size = new System.Drawing.Size(38, 13);
            this.m_lblPerArmValue.TabIndex = 29;
            this.m_lblPerArmValue.Text = IXLAVO.Util.TS.Translate("label4");
            // 
            // m_lblPerArm
            // 
            this.m_lblPerArm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblPerArm.AutoSize = true;
            this.m_lblPerArm.Location = new System.Drawing.Point(438, 443);
            this.m_lblPerArm.Name = "m_lblPerArm";
            this.m_lblPerArm.Size = new System.Drawing.Size(56, 13);
            this.m_lblPerArm.TabIndex = 28;
            this.m_lblPerArm.Text = IXLAVO.Util.TS.Translate("Time Length");
            // 
            // m_lbl1Arm
            // 
            this.m_lbl1Arm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lbl1Arm.AutoSize = true;
            this.m_lbl1Arm.Location = new System.Drawing.Point(11, 430);
            this.m_lbl1Arm.Name = "m_lbl1Arm";
            this.m_lbl1Arm.Size = new System.Drawing.Size(92, 13);
            this.m_lbl1Arm.TabIndex = 27;
            this.m_lbl1Arm.Text = IXLAVO.Util.TS.Translate("Length per 1 Arm");
            // 
            // m_fromDate
            // 
            this.m_fromDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_fromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_fromDate.CustomFormat = "ddd, dd MM, yyyy - HH:mm:ss";
            this.m_fromDate.Location = new System.Drawing.Point(14, 448);
            this.m_fromDate.Name = "m_fromDate";
            this.m_fromDate.Size = new System.Drawing.Size(153, 20);
            this.m_fromDate.TabIndex = 26;
            // 
            // m_trbBinSize
            // 
            this.m_trbBinSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_trbBinSize.AutoSize = false;
            this.m_trbBinSize.Location = new System.Drawing.Point(183, 448);
            this.m_trbBinSize.Maximum = 100;
            this.m_trbBinSize.Minimum = 10;
            this.m_trbBinSize.Name = "m_trbBinSize";
            this.m_trbBinSize.Size = new System.Drawing.Size(237, 20);
            this.m_trbBinSize.TabIndex = 25;
            this.m_trbBinSize.Value = 25;
            this.m_trbBinSize.Scroll += new System.EventHandler(this.m_trbBinSize_Scroll);
            // 
            // m_cHistogram
            // 
            this.m_cHistogram.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.AxisX.ScaleView.Zoomable = false;
            chartArea1.AxisX2.ScaleView.Zoomable = false;
            chartArea1.AxisY.ScaleView.Zoomable = false;
            chartArea1.AxisY2.ScaleView.Zoomable = false;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.CursorY.IsUserSelectionEnabled = true;
            chartArea1.Name = "ChartArea1";
            this.m_cHistogram.ChartAreas.Add(chartArea1);
            legend1.LegendItemOrder = System.Windows.Forms.DataVisualization.Charting.LegendItemOrder.ReversedSeriesOrder;
            legend1.Name = "Legend1";
            this.m_cHistogram.Legends.Add(legend1);
            this.m_cHistogram.Location = new System.Drawing.Point(13, 0);
            this.m_cHistogram.Name = "m_cHistogram";
            this.m_cHistogram.Size = new System.Drawing.Size(803, 415);
            this.m_cHistogram.TabIndex = 24;
            this.m_cHistogram.Text = IXLAVO.Util.TS.Translate("m_cHistogram");
            this.m_cHistogram.SelectionRangeChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.m_cHistogram_SelectionRangeChanged);
            // 
            // m_buttonReload
            // 
            this.m_buttonReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonReload.Location = new System.Drawing.Point(737, 421);
            this.m_buttonReload.Name = "m_buttonReload";
            this.m_buttonReload.Size = new System.Drawing.Size(80, 22);
            this.m_buttonReload.TabIndex = 23;
            this.m_buttonReload.Text = IXLAVO.Util.TS.Translate("Reload");
            this.m_buttonReload.UseVisualStyleBackColor = true;
            this.m_buttonReload.Click += new System.EventHandler(this.loadChartData);
            // 
            // HistogramPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblTotalTransactions);
            this.Controls.Add(this.m_lblTimeSpanLabel);
            this.Controls.Add(this.m_StatusLabel);
            this.Controls.Add(this.buttonResetRange);
            this.Controls.Add(this.m_lblBinSizeValue);
            this.Controls.Add(this.m_lblTimeSpanValue);
            this.Controls.Add(this.m_lblTimeSpan);
            this.Controls.Add(this.m_lblToDate);
            this.Controls.Add(this.m_toDate);
            this.Controls.Add(this.m_lblPerArmValue);
            this.Controls.Add(this.m_lblPerArm);
            this.Controls.Add(this.m_lbl1Arm);
            this.Controls.Add(this.m_fromDate);
            this.Controls.Add(this.m_trbBinSize);
            this.Controls.Add(this.m_cHistogram);
            this.Controls.Add(this.m_buttonReload);
            this.Name = "HistogramPanel";
            this.Size = new System.Drawing.Size(829, 475);
            ((System.ComponentModel.ISupportInitialize)(this.m_trbBinSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cHistogram)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lblTotalTransactions;
        private System.Windows.Forms.Label m_lblTimeSpanLabel;
        private System.Windows.Forms.Label m_StatusLabel;
        private System.Windows.Forms.Button buttonResetRange;
        private System.Windows.Forms.Label m_lblBinSizeValue;
        private System.Windows.Forms.Label m_lblTimeSpanValue;
        private System.Windows.Forms.Label m_lblTimeSpan;
        private System.Windows.Forms.Label m_lblToDate;
        private System.Windows.Forms.DateTimePicker m_toDate;
        private System.Windows.Forms.Label m_lblPerArmValue;
        private System.Windows.Forms.Label m_lblPerArm;
        private System.Windows.Forms.Label m_lbl1Arm;
        private System.Windows.Forms.DateTimePicker m_fromDate;
        private System.Windows.Forms.TrackBar m_trbBinSize;
        private System.Windows.Forms.DataVisualization.Charting.Chart m_cHistogram;
        private System.Windows.Forms.Button m_buttonReload;
    }
}
