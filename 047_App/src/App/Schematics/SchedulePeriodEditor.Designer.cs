using System;

namespace App.Schematics
{
    public class SchedulePeriodEditor : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.TimeEdit m_timeStart;
        private DevExpress.XtraEditors.TimeEdit m_timeEnd;
        private DevExpress.XtraEditors.LabelControl lblTo;
        private DevExpress.XtraEditors.CheckEdit m_chkEnableStart;
        private DevExpress.XtraEditors.CheckEdit m_chkEnableEnd;
        private System.Windows.Forms.BindingSource m_ScheduleElementBindingSource;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.CheckEdit m_chkSunday;
        private DevExpress.XtraEditors.CheckEdit m_chkMonday;
        private DevExpress.XtraEditors.CheckEdit m_chkTuesday;
        private DevExpress.XtraEditors.CheckEdit m_chkWednesday;
        private DevExpress.XtraEditors.CheckEdit m_chkThursday;
        private DevExpress.XtraEditors.CheckEdit m_chkFriday;
        private DevExpress.XtraEditors.CheckEdit m_chkSaturday;
        private DevExpress.XtraEditors.CheckEdit m_chkHolidays;

        public SchedulePeriodEditor()
        {
            this.InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for the Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            this.m_timeStart = new DevExpress.XtraEditors.TimeEdit();
            this.m_timeEnd = new DevExpress.XtraEditors.TimeEdit();
            this.lblTo = new DevExpress.XtraEditors.LabelControl();
            this.m_chkEnableStart = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkEnableEnd = new DevExpress.XtraEditors.CheckEdit();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_chkSunday = new DevExpress.XtraEditors.CheckEdit();
            this.m_ScheduleElementBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_chkMonday = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkTuesday = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkWednesday = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkThursday = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkFriday = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkSaturday = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkHolidays = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkEnableStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkEnableEnd.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkSunday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ScheduleElementBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkMonday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkTuesday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkWednesday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkThursday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkFriday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkSaturday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkHolidays.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_timeStart
            // 
            this.m_timeStart.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_timeStart.EditValue = new System.DateTime(2010, 10, 27, 0, 0, 0, 0);
            this.m_timeStart.Location = new System.Drawing.Point(23, 3);
            this.m_timeStart.Name = "m_timeStart";
            this.m_timeStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_timeStart.Properties.Mask.EditMask = "HH:mm";
            this.m_timeStart.Size = new System.Drawing.Size(102, 20);
            this.m_timeStart.TabIndex = 0;
            this.m_timeStart.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.m_timeStart_EditValueChanging);
            // 
            // m_timeEnd
            // 
            this.m_timeEnd.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_timeEnd.EditValue = new System.DateTime(2010, 10, 27, 0, 0, 0, 0);
            this.m_timeEnd.Location = new System.Drawing.Point(183, 3);
            this.m_timeEnd.Name = "m_timeEnd";
            this.m_timeEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_timeEnd.Properties.Mask.EditMask = "HH:mm";
            this.m_timeEnd.Size = new System.Drawing.Size(104, 20);
            this.m_timeEnd.TabIndex = 1;
            this.m_timeEnd.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.m_timeEnd_EditValueChanging);
            // 
            // lblTo
            // 
            this.lblTo.Appearance.Options.UseTextOptions = true;
            this.lblTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTo.Location = new System.Drawing.Point(131, 3);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(26, 13);
            this.lblTo.TabIndex = 10;
            this.lblTo.Text = IXLAVO.Util.TS.Translate("To");
            // 
            // m_chkEnableStart
            // 
            this.m_chkEnableStart.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_chkEnableStart.EditValue = true;
            this.m_chkEnableStart.Location = new System.Drawing.Point(1, 3);
            this.m_chkEnableStart.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.m_chkEnableStart.Name = "m_chkEnableStart";
            this.m_chkEnableStart.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.m_chkEnableStart.Size = new System.Drawing.Size(18, 18);
            this.m_chkEnableStart.TabIndex = 11;
            this.m_chkEnableStart.EditValueChanged += new System.EventHandler(this.EnableStartOrEnd_EditValueChanged);
            // 
            // m_chkEnableEnd
            // 
            this.m_chkEnableEnd.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_chkEnableEnd.EditValue = true;
            this.m_chkEnableEnd.Location = new System.Drawing.Point(161, 3);
            this.m_chkEnableEnd.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.m_chkEnableEnd.Name = "m_chkEnableEnd";
            this.m_chkEnableEnd.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.m_chkEnableEnd.Size = new System.Drawing.Size(18, 18);
            this.m_chkEnableEnd.TabIndex = 12;
            this.m_chkEnableEnd.EditValueChanged += new System.EventHandler(this.EnableStartOrEnd_EditValueChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.47826F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.04348F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.47826F));
            this.tableLayoutPanel1.Controls.Add(this.m_chkEnableStart, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTo, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_chkEnableEnd, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_timeStart, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_timeEnd, 4, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(290, 27);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // m_chkSunday
            // 
            this.m_chkSunday.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkSunday.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_ScheduleElementBindingSource, "Sunday", true));
            this.m_chkSunday.Location = new System.Drawing.Point(296, 4);
            this.m_chkSunday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
            this.m_chkSunday.Name = "m_chkSunday";
            this.m_chkSunday.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.m_chkSunday.Size = new System.Drawing.Size(16, 18);
            toolTipItem1.Text = IXLAVO.Util.TS.Translate("Sunday");
            superToolTip1.Items.Add(toolTipItem1);
            this.m_chkSunday.SuperTip = superToolTip1;
            this.m_chkSunday.TabIndex = 14;
            // 
            // m_ScheduleElementBindingSource
            // 
            this.m_ScheduleElementBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.TimePeriodElement);
            // 
            // m_chkMonday
            // 
            this.m_chkMonday.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkMonday.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_ScheduleElementBindingSource, "Monday", true));
            this.m_chkMonday.Location = new System.Drawing.Point(313, 4);
            this.m_chkMonday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
            this.m_chkMonday.Name = "m_chkMonday";
            this.m_chkMonday.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.m_chkMonday.Size = new System.Drawing.Size(16, 18);
            toolTipItem2.Text = IXLAVO.Util.TS.Translate("Monday");
            superToolTip2.Items.Add(toolTipItem2);
            this.m_chkMonday.SuperTip = superToolTip2;
            this.m_chkMonday.TabIndex = 15;
            // 
            // m_chkTuesday
            // 
            this.m_chkTuesday.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkTuesday.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_ScheduleElementBindingSource, "Tuesday", true));
            this.m_chkTuesday.Location = new System.Drawing.Point(330, 4);
            this.m_chkTuesday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
            this.m_chkTuesday.Name = "m_chkTuesday";
            this.m_chkTuesday.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.m_chkTuesday.Size = new System.Drawing.Size(16, 18);
            toolTipItem3.Text = IXLAVO.Util.TS.Translate("Tuesday");
            superToolTip3.Items.Add(toolTipItem3);
            this.m_chkTuesday.SuperTip = superToolTip3;
            this.m_chkTuesday.TabIndex = 16;
            // 
            // m_chkWednesday
            // 
            this.m_chkWednesday.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkWednesday.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_ScheduleElementBindingSource, "Wednesday", true));
            this.m_chkWednesday.Location = new System.Drawing.Point(347, 4);
            this.m_chkWednesday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
            this.m_chkWednesday.Name = "m_chkWednesday";
            this.m_chkWednesday.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.m_chkWednesday.Size = new System.Drawing.Size(16, 18);
            toolTipItem4.Text = IXLAVO.Util.TS.Translate("Wednesday");
            superToolTip4.Items.Add(toolTipItem4);
            this.m_chkWednesday.SuperTip = superToolTip4;
            this.m_chkWednesday.TabIndex = 17;
            // 
            // m_chkThursday
            // 
            this.m_chkThursday.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkThursday.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_ScheduleElementBindingSource, "Thursday", true));
            this.m_chkThursday.Location = new System.Drawing.Point(364, 4);
            this.m_chkThursday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
            this.m_chkThursday.Name = "m_chkThursday";
            this.m_chkThursday.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.m_chkThursday.Size = new System.Drawing.Size(16, 18);
            toolTipItem5.Text = IXLAVO.Util.TS.Translate("Thursday");
            superToolTip5.Items.Add(toolTipItem5);
            this.m_chkThursday.SuperTip = superToolTip5;
            this.m_chkThursday.TabIndex = 18;
            // 
            // m_chkFriday
            // 
            this.m_chkFriday.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkFriday.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_ScheduleElementBindingSource, "Friday", true));
            this.m_chkFriday.Location = new System.Drawing.Point(381, 4);
            this.m_chkFriday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
            this.m_chkFriday.Name = "m_chkFriday";
            this.m_chkFriday.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.m_chkFriday.Size = new System.Drawing.Size(16, 18);
            toolTipItem6.Text = IXLAVO.Util.TS.Translate("Friday");
            superToolTip6.Items.Add(toolTipItem6);
            this.m_chkFriday.SuperTip = superToolTip6;
            this.m_chkFriday.TabIndex = 19;
            // 
            // m_chkSaturday
            // 
            this.m_chkSaturday.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkSaturday.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_ScheduleElementBindingSource, "Saturday", true));
            this.m_chkSaturday.Location = new System.Drawing.Point(398, 4);
            this.m_chkSaturday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
            this.m_chkSaturday.Name = "m_chkSaturday";
            this.m_chkSaturday.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.m_chkSaturday.Size = new System.Drawing.Size(16, 18);
            toolTipItem7.Text = IXLAVO.Util.TS.Translate("Saturday");
            superToolTip7.Items.Add(toolTipItem7);
            this.m_chkSaturday.SuperTip = superToolTip7;
            this.m_chkSaturday.TabIndex = 20;
            // 
            // m_chkHolidays
            // 
            this.m_chkHolidays.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkHolidays.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_ScheduleElementBindingSource, "Holidays", true));
            this.m_chkHolidays.Location = new System.Drawing.Point(415, 4);
            this.m_chkHolidays.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
            this.m_chkHolidays.Name = "m_chkHolidays";
            this.m_chkHolidays.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.m_chkHolidays.Size = new System.Drawing.Size(16, 18);
            toolTipItem8.Text = IXLAVO.Util.TS.Translate("Holidays");
            superToolTip8.Items.Add(toolTipItem8);
            this.m_chkHolidays.SuperTip = superToolTip8;
            this.m_chkHolidays.TabIndex = 21;
            // 
            // SchedulePeriodEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_chkSunday);
            this.Controls.Add(this.m_chkMonday);
            this.Controls.Add(this.m_chkTuesday);
            this.Controls.Add(this.m_chkWednesday);
            this.Controls.Add(this.m_chkThursday);
            this.Controls.Add(this.m_chkFriday);
            this.Controls.Add(this.m_chkSaturday);
            this.Controls.Add(this.m_chkHolidays);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ctlEditSchedulePeriod";
            this.Size = new System.Drawing.Size(431, 27);
            ((System.ComponentModel.ISupportInitialize)(this.m_timeStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkEnableStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkEnableEnd.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_chkSunday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ScheduleElementBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkMonday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkTuesday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkWednesday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkThursday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkFriday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkSaturday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkHolidays.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public IXLAVO.Integriti.DbObjects.TimePeriodElement DataSource
        {
            get
            {
                return this.m_ScheduleElementBindingSource.DataSource as IXLAVO.Integriti.DbObjects.TimePeriodElement;
            }

            set
            {
                if (value != null)
                {
                    this.m_ScheduleElementBindingSource.DataSource = value;
                    this.m_chkEnableStart.Checked = value.StartTime != TimeSpan.Zero;
                    this.m_chkEnableEnd.Checked = value.EndTime != TimeSpan.Zero;
                    this.m_timeStart.Time = this.m_timeEnd.Time.Date.Add(value.StartTime);
                    this.m_timeEnd.Time = this.m_timeEnd.Time.Date.Add(value.EndTime);
                }
            }
        }

        private void EnableStartOrEnd_EditValueChanged(object sender, EventArgs e)
        {
            this.m_timeStart.Enabled = this.m_chkEnableStart.Checked;
            this.m_timeEnd.Enabled = this.m_chkEnableEnd.Checked;

            if (!this.m_chkEnableStart.Checked)
            {
                this.m_timeStart.Time = this.m_timeStart.Time.Date;
            }

            if (!this.m_chkEnableEnd.Checked)
            {
                this.m_timeEnd.Time = this.m_timeEnd.Time.Date;
            }
        }

        private void m_timeStart_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            var view = m_ScheduleElementBindingSource.DataSource as IXLAVO.Integriti.DbObjects.TimePeriodElement;

            if (view != null)
            {
                view.StartTime = ((DateTime)e.NewValue).TimeOfDay;
            }
        }

        private void m_timeEnd_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            var view = m_ScheduleElementBindingSource.DataSource as IXLAVO.Integriti.DbObjects.TimePeriodElement;

            if (view != null)
            {
                view.EndTime = ((DateTime)e.NewValue).TimeOfDay;
            }
        }
    }
}
