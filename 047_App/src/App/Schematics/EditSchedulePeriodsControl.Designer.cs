namespace App.Schematics
{
  public partial class EditSchedulePeriodsControl
  {
    private System.ComponentModel.IContainer components = null;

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
      this.lblSunday = new DevExpress.XtraEditors.LabelControl();
      this.lblMonday = new DevExpress.XtraEditors.LabelControl();
      this.lblTuesday = new DevExpress.XtraEditors.LabelControl();
      this.lblWednesday = new DevExpress.XtraEditors.LabelControl();
      this.lblThursday = new DevExpress.XtraEditors.LabelControl();
      this.lblFriday = new DevExpress.XtraEditors.LabelControl();
      this.lblSaturday = new DevExpress.XtraEditors.LabelControl();
      this.lblHolidays = new DevExpress.XtraEditors.LabelControl();
      this.m_period4 = new SchedulePeriodEditor();
      this.m_period3 = new SchedulePeriodEditor();
      this.m_period2 = new SchedulePeriodEditor();
      this.m_period1 = new SchedulePeriodEditor();
      this.SuspendLayout();
      // 
      // lblSunday
      // 
      this.lblSunday.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblSunday.Appearance.Options.UseTextOptions = true;
      this.lblSunday.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblSunday.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSunday.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblSunday.Location = new System.Drawing.Point(259, 3);
      this.lblSunday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
      this.lblSunday.Name = "lblSunday";
      this.lblSunday.Size = new System.Drawing.Size(16, 18);
      this.lblSunday.TabIndex = 13;
      this.lblSunday.Text = IXLAVO.Util.TS.Translate("S");
      // 
      // lblMonday
      // 
      this.lblMonday.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblMonday.Appearance.Options.UseTextOptions = true;
      this.lblMonday.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblMonday.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblMonday.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblMonday.Location = new System.Drawing.Point(276, 3);
      this.lblMonday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
      this.lblMonday.Name = "lblMonday";
      this.lblMonday.Size = new System.Drawing.Size(16, 18);
      this.lblMonday.TabIndex = 14;
      this.lblMonday.Text = IXLAVO.Util.TS.Translate("M");
      // 
      // lblTuesday
      // 
      this.lblTuesday.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblTuesday.Appearance.Options.UseTextOptions = true;
      this.lblTuesday.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblTuesday.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTuesday.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblTuesday.Location = new System.Drawing.Point(293, 3);
      this.lblTuesday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
      this.lblTuesday.Name = "lblTuesday";
      this.lblTuesday.Size = new System.Drawing.Size(16, 18);
      this.lblTuesday.TabIndex = 15;
      this.lblTuesday.Text = IXLAVO.Util.TS.Translate("T");
      // 
      // lblWednesday
      // 
      this.lblWednesday.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblWednesday.Appearance.Options.UseTextOptions = true;
      this.lblWednesday.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblWednesday.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblWednesday.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblWednesday.Location = new System.Drawing.Point(310, 3);
      this.lblWednesday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
      this.lblWednesday.Name = "lblWednesday";
      this.lblWednesday.Size = new System.Drawing.Size(16, 18);
      this.lblWednesday.TabIndex = 16;
      this.lblWednesday.Text = IXLAVO.Util.TS.Translate("W");
      // 
      // lblThursday
      // 
      this.lblThursday.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblThursday.Appearance.Options.UseTextOptions = true;
      this.lblThursday.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblThursday.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblThursday.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblThursday.Location = new System.Drawing.Point(327, 3);
      this.lblThursday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
      this.lblThursday.Name = "lblThursday";
      this.lblThursday.Size = new System.Drawing.Size(16, 18);
      this.lblThursday.TabIndex = 17;
      this.lblThursday.Text = IXLAVO.Util.TS.Translate("T");
      // 
      // lblFriday
      // 
      this.lblFriday.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblFriday.Appearance.Options.UseTextOptions = true;
      this.lblFriday.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblFriday.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblFriday.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblFriday.Location = new System.Drawing.Point(344, 3);
      this.lblFriday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
      this.lblFriday.Name = "lblFriday";
      this.lblFriday.Size = new System.Drawing.Size(16, 18);
      this.lblFriday.TabIndex = 18;
      this.lblFriday.Text = IXLAVO.Util.TS.Translate("F");
      // 
      // lblSaturday
      // 
      this.lblSaturday.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblSaturday.Appearance.Options.UseTextOptions = true;
      this.lblSaturday.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblSaturday.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSaturday.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblSaturday.Location = new System.Drawing.Point(361, 3);
      this.lblSaturday.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
      this.lblSaturday.Name = "lblSaturday";
      this.lblSaturday.Size = new System.Drawing.Size(16, 18);
      this.lblSaturday.TabIndex = 19;
      this.lblSaturday.Text = IXLAVO.Util.TS.Translate("S");
      // 
      // lblHolidays
      // 
      this.lblHolidays.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblHolidays.Appearance.Options.UseTextOptions = true;
      this.lblHolidays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lblHolidays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblHolidays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.lblHolidays.Location = new System.Drawing.Point(378, 3);
      this.lblHolidays.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
      this.lblHolidays.Name = "lblHolidays";
      this.lblHolidays.Size = new System.Drawing.Size(16, 18);
      this.lblHolidays.TabIndex = 20;
      this.lblHolidays.Text = IXLAVO.Util.TS.Translate("H");
      // 
      // m_period4
      // 
      this.m_period4.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_period4.DataSource = null;
      this.m_period4.Location = new System.Drawing.Point(3, 108);
      this.m_period4.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.m_period4.Name = "m_period4";
      this.m_period4.Size = new System.Drawing.Size(390, 28);
      this.m_period4.TabIndex = 12;
      // 
      // m_period3
      // 
      this.m_period3.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_period3.DataSource = null;
      this.m_period3.Location = new System.Drawing.Point(3, 80);
      this.m_period3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.m_period3.Name = "m_period3";
      this.m_period3.Size = new System.Drawing.Size(390, 28);
      this.m_period3.TabIndex = 11;
      // 
      // m_period2
      // 
      this.m_period2.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_period2.DataSource = null;
      this.m_period2.Location = new System.Drawing.Point(3, 52);
      this.m_period2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.m_period2.Name = "m_period2";
      this.m_period2.Size = new System.Drawing.Size(390, 28);
      this.m_period2.TabIndex = 10;
      // 
      // m_period1
      // 
      this.m_period1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_period1.DataSource = null;
      this.m_period1.Location = new System.Drawing.Point(3, 24);
      this.m_period1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.m_period1.Name = "m_period1";
      this.m_period1.Size = new System.Drawing.Size(390, 28);
      this.m_period1.TabIndex = 9;
      // 
      // ctlEditSchedulePeriods
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lblSunday);
      this.Controls.Add(this.lblMonday);
      this.Controls.Add(this.lblTuesday);
      this.Controls.Add(this.lblWednesday);
      this.Controls.Add(this.lblThursday);
      this.Controls.Add(this.lblFriday);
      this.Controls.Add(this.lblSaturday);
      this.Controls.Add(this.lblHolidays);
      this.Controls.Add(this.m_period4);
      this.Controls.Add(this.m_period3);
      this.Controls.Add(this.m_period2);
      this.Controls.Add(this.m_period1);
      this.Name = "ctlEditSchedulePeriods";
      this.Size = new System.Drawing.Size(393, 138);
      this.ResumeLayout(false);

    }

    #endregion

    private SchedulePeriodEditor m_period1;
    private SchedulePeriodEditor m_period2;
    private SchedulePeriodEditor m_period3;
    private SchedulePeriodEditor m_period4;
    private DevExpress.XtraEditors.LabelControl lblSunday;
    private DevExpress.XtraEditors.LabelControl lblMonday;
    private DevExpress.XtraEditors.LabelControl lblTuesday;
    private DevExpress.XtraEditors.LabelControl lblWednesday;
    private DevExpress.XtraEditors.LabelControl lblThursday;
    private DevExpress.XtraEditors.LabelControl lblFriday;
    private DevExpress.XtraEditors.LabelControl lblSaturday;
    private DevExpress.XtraEditors.LabelControl lblHolidays;    
  }
}
