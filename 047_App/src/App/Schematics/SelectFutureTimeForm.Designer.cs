namespace App.Schematics
{
    partial class SelectFutureTimeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.lblPrompt = new DevExpress.XtraEditors.LabelControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnTomorrow = new DevExpress.XtraEditors.SimpleButton();
            this.btnNextYear = new DevExpress.XtraEditors.SimpleButton();
            this.btnNextMonth = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnNextWeek = new DevExpress.XtraEditors.SimpleButton();
            this.irDateTimeOffsetEdit1 = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemPrompt = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSelectedDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemNextWeek = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemNextMonth = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemNextYear = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTomorrow = new DevExpress.XtraLayout.LayoutControlItem();
            this.txtNotes = new DevExpress.XtraEditors.MemoEdit();
            this.layoutItemNotes = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEdit1.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPrompt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectedDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNextWeek)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNextMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNextYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTomorrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNotes)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Appearance.Options.UseTextOptions = true;
            this.lblPrompt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrompt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPrompt.Location = new System.Drawing.Point(8, 8);
            this.lblPrompt.Margin = new System.Windows.Forms.Padding(2);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(411, 13);
            this.lblPrompt.StyleController = this.layoutControl1;
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = global::IXLAVO.Util.TS.Translate("Prompt");
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.txtNotes);
            this.layoutControl1.Controls.Add(this.btnTomorrow);
            this.layoutControl1.Controls.Add(this.btnNextYear);
            this.layoutControl1.Controls.Add(this.btnNextMonth);
            this.layoutControl1.Controls.Add(this.btnOk);
            this.layoutControl1.Controls.Add(this.btnCancel);
            this.layoutControl1.Controls.Add(this.btnNextWeek);
            this.layoutControl1.Controls.Add(this.irDateTimeOffsetEdit1);
            this.layoutControl1.Controls.Add(this.lblPrompt);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(427, 188);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = global::IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // btnTomorrow
            // 
            this.btnTomorrow.Location = new System.Drawing.Point(10, 59);
            this.btnTomorrow.Margin = new System.Windows.Forms.Padding(2);
            this.btnTomorrow.Name = "btnTomorrow";
            this.btnTomorrow.Size = new System.Drawing.Size(97, 22);
            this.btnTomorrow.StyleController = this.layoutControl1;
            this.btnTomorrow.TabIndex = 10;
            this.btnTomorrow.Text = global::IXLAVO.Util.TS.Translate("Tomorrow");
            this.btnTomorrow.Click += new System.EventHandler(this.btnTomorrow_Click);
            // 
            // btnNextYear
            // 
            this.btnNextYear.Location = new System.Drawing.Point(320, 59);
            this.btnNextYear.Margin = new System.Windows.Forms.Padding(2);
            this.btnNextYear.Name = "btnNextYear";
            this.btnNextYear.Size = new System.Drawing.Size(97, 22);
            this.btnNextYear.StyleController = this.layoutControl1;
            this.btnNextYear.TabIndex = 9;
            this.btnNextYear.Text = global::IXLAVO.Util.TS.Translate("Next Year");
            this.btnNextYear.Click += new System.EventHandler(this.btnNextYear_Click);
            // 
            // btnNextMonth
            // 
            this.btnNextMonth.Location = new System.Drawing.Point(217, 59);
            this.btnNextMonth.Margin = new System.Windows.Forms.Padding(2);
            this.btnNextMonth.Name = "btnNextMonth";
            this.btnNextMonth.Size = new System.Drawing.Size(97, 22);
            this.btnNextMonth.StyleController = this.layoutControl1;
            this.btnNextMonth.TabIndex = 8;
            this.btnNextMonth.Text = global::IXLAVO.Util.TS.Translate("Next Month");
            this.btnNextMonth.Click += new System.EventHandler(this.btnNextMonth_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(262, 156);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 22);
            this.btnOk.StyleController = this.layoutControl1;
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = global::IXLAVO.Util.TS.Translate("Ok");
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(342, 156);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.StyleController = this.layoutControl1;
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = global::IXLAVO.Util.TS.Translate("Cancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNextWeek
            // 
            this.btnNextWeek.Location = new System.Drawing.Point(113, 59);
            this.btnNextWeek.Margin = new System.Windows.Forms.Padding(2);
            this.btnNextWeek.Name = "btnNextWeek";
            this.btnNextWeek.Size = new System.Drawing.Size(98, 22);
            this.btnNextWeek.StyleController = this.layoutControl1;
            this.btnNextWeek.TabIndex = 5;
            this.btnNextWeek.Text = global::IXLAVO.Util.TS.Translate("Next Week");
            this.btnNextWeek.Click += new System.EventHandler(this.btnNextWeek_Click);
            // 
            // irDateTimeOffsetEdit1
            // 
            this.irDateTimeOffsetEdit1.EditValue = new System.DateTimeOffset(1, 1, 1, 0, 0, 0, 0, System.TimeSpan.Parse("00:00:00"));
            this.irDateTimeOffsetEdit1.Location = new System.Drawing.Point(14, 29);
            this.irDateTimeOffsetEdit1.Margin = new System.Windows.Forms.Padding(2);
            this.irDateTimeOffsetEdit1.Name = "irDateTimeOffsetEdit1";
            this.irDateTimeOffsetEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irDateTimeOffsetEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irDateTimeOffsetEdit1.Properties.EnableOffsetEditor = true;
            this.irDateTimeOffsetEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.irDateTimeOffsetEdit1.Properties.MaskSettings.Set("mask", "G");
            this.irDateTimeOffsetEdit1.Size = new System.Drawing.Size(399, 20);
            this.irDateTimeOffsetEdit1.StyleController = this.layoutControl1;
            this.irDateTimeOffsetEdit1.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemPrompt,
            this.layoutItemSelectedDate,
            this.layoutItemNextWeek,
            this.layoutItemCancel,
            this.layoutItemOk,
            this.emptySpaceItem2,
            this.layoutItemNextMonth,
            this.layoutItemNextYear,
            this.layoutItemTomorrow,
            this.layoutItemNotes});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(427, 188);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutItemPrompt
            // 
            this.layoutItemPrompt.Control = this.lblPrompt;
            this.layoutItemPrompt.Location = new System.Drawing.Point(0, 0);
            this.layoutItemPrompt.Name = "layoutItemPrompt";
            this.layoutItemPrompt.Size = new System.Drawing.Size(413, 15);
            this.layoutItemPrompt.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPrompt.TextVisible = false;
            // 
            // layoutItemSelectedDate
            // 
            this.layoutItemSelectedDate.Control = this.irDateTimeOffsetEdit1;
            this.layoutItemSelectedDate.Location = new System.Drawing.Point(0, 15);
            this.layoutItemSelectedDate.Name = "layoutItemSelectedDate";
            this.layoutItemSelectedDate.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 7, 7, 7);
            this.layoutItemSelectedDate.Size = new System.Drawing.Size(413, 34);
            this.layoutItemSelectedDate.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSelectedDate.TextVisible = false;
            // 
            // layoutItemNextWeek
            // 
            this.layoutItemNextWeek.Control = this.btnNextWeek;
            this.layoutItemNextWeek.Location = new System.Drawing.Point(103, 49);
            this.layoutItemNextWeek.Name = "layoutItemNextWeek";
            this.layoutItemNextWeek.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutItemNextWeek.Size = new System.Drawing.Size(104, 28);
            this.layoutItemNextWeek.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemNextWeek.TextVisible = false;
            // 
            // layoutItemCancel
            // 
            this.layoutItemCancel.Control = this.btnCancel;
            this.layoutItemCancel.Location = new System.Drawing.Point(332, 146);
            this.layoutItemCancel.Name = "layoutItemCancel";
            this.layoutItemCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutItemCancel.Size = new System.Drawing.Size(81, 28);
            this.layoutItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCancel.TextVisible = false;
            // 
            // layoutItemOk
            // 
            this.layoutItemOk.Control = this.btnOk;
            this.layoutItemOk.Location = new System.Drawing.Point(252, 146);
            this.layoutItemOk.Name = "layoutItemOk";
            this.layoutItemOk.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutItemOk.Size = new System.Drawing.Size(80, 28);
            this.layoutItemOk.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemOk.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 146);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(252, 28);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemNextMonth
            // 
            this.layoutItemNextMonth.Control = this.btnNextMonth;
            this.layoutItemNextMonth.Location = new System.Drawing.Point(207, 49);
            this.layoutItemNextMonth.Name = "layoutItemNextMonth";
            this.layoutItemNextMonth.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutItemNextMonth.Size = new System.Drawing.Size(103, 28);
            this.layoutItemNextMonth.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemNextMonth.TextVisible = false;
            // 
            // layoutItemNextYear
            // 
            this.layoutItemNextYear.Control = this.btnNextYear;
            this.layoutItemNextYear.Location = new System.Drawing.Point(310, 49);
            this.layoutItemNextYear.Name = "layoutItemNextYear";
            this.layoutItemNextYear.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutItemNextYear.Size = new System.Drawing.Size(103, 28);
            this.layoutItemNextYear.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemNextYear.TextVisible = false;
            // 
            // layoutItemTomorrow
            // 
            this.layoutItemTomorrow.Control = this.btnTomorrow;
            this.layoutItemTomorrow.Location = new System.Drawing.Point(0, 49);
            this.layoutItemTomorrow.Name = "layoutItemTomorrow";
            this.layoutItemTomorrow.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutItemTomorrow.Size = new System.Drawing.Size(103, 28);
            this.layoutItemTomorrow.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTomorrow.TextVisible = false;
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new System.Drawing.Point(8, 100);
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(411, 52);
            this.txtNotes.StyleController = this.layoutControl1;
            this.txtNotes.TabIndex = 11;
            // 
            // layoutItemNotes
            // 
            this.layoutItemNotes.Control = this.txtNotes;
            this.layoutItemNotes.Location = new System.Drawing.Point(0, 77);
            this.layoutItemNotes.Name = "layoutItemNotes";
            this.layoutItemNotes.Size = new System.Drawing.Size(413, 69);
            this.layoutItemNotes.Text = global::IXLAVO.Util.TS.Translate("Suppression Notes");
            this.layoutItemNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemNotes.TextSize = new System.Drawing.Size(89, 13);
            // 
            // SelectFutureTimeForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(427, 188);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.SvgImage = global::App.Schematics.ImageResources.Icon_Clock;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(320, 200);
            this.Name = "frmSelectFutureTime";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::IXLAVO.Util.TS.Translate("Title");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEdit1.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPrompt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectedDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNextWeek)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNextMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNextYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTomorrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNotes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblPrompt;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton btnTomorrow;
        private DevExpress.XtraEditors.SimpleButton btnNextYear;
        private DevExpress.XtraEditors.SimpleButton btnNextMonth;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnNextWeek;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit irDateTimeOffsetEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPrompt;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSelectedDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemNextWeek;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemOk;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemNextMonth;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemNextYear;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTomorrow;
        private DevExpress.XtraEditors.MemoEdit txtNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemNotes;
    }
}
