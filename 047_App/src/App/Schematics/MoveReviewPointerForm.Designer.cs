using System;

namespace App.Schematics
{
    /// <summary>
    /// Dialog box used to Move Review Pointer
    /// </summary>
    public class MoveReviewPointerForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Our reference to which Controller to interact with
        /// </summary>
        IXLAVO.Integriti.DbObjects.Controller m_controller;

        /// <summary>
        /// So we don't recurse when updating fields
        /// </summary>
        bool m_disableTimeChange;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Time slider
        /// </summary>
        private DevExpress.XtraEditors.TrackBarControl m_timeSlider;

        /// <summary>
        /// Date picker
        /// </summary>
        private DevExpress.XtraEditors.DateEdit m_editDate;

        /// <summary>
        /// Close button
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnClose;

        private DevExpress.XtraEditors.LabelControl lblDate;
        private DevExpress.XtraEditors.LabelControl lblTime;
        private DevExpress.XtraEditors.LabelControl lblLimitDescription;
        private DevExpress.XtraEditors.TextEdit m_txtLimit;
        private DevExpress.XtraEditors.SimpleButton btnSend;
        private DevExpress.XtraEditors.LabelControl lbl0000;
        private DevExpress.XtraEditors.LabelControl lbl2359;
        private DevExpress.XtraEditors.LabelControl lbl1200;
        private DevExpress.XtraEditors.CheckEdit m_radioManualControl;
        private DevExpress.XtraEditors.CheckEdit m_radioAutomatic;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboAutoStreamingMode;

        public MoveReviewPointerForm()
        {
            InitializeComponent();
            m_editDate.EditValue = DateTime.Now.Date;
        }

        public MoveReviewPointerForm(IXLAVO.Integriti.DbObjects.Controller controller)
            : this()
        {
            m_controller = controller;
            Text = IXLAVO.Util.TS.TranslateFS("Move Review Pointer on Controller '{0}'", m_controller.Name);
            // Set up Sync Mode combo
            ActionHelpers.PopulateEnumItems<IXLAVO.Integriti.DbObjects.Controller.ReviewSyncModes>(m_cboAutoStreamingMode.Properties, reviewSyncMode => reviewSyncMode != IXLAVO.Integriti.DbObjects.Controller.ReviewSyncModes.OverrideAutoStreamSetting);
            m_cboAutoStreamingMode.EditValue = IXLAVO.Integriti.DbObjects.Controller.ReviewSyncModes.StreamNewEventsOnly; // the default
        }

        /// <summary>
        /// Close form 
        /// </summary>
        void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Send Event Review Manipulation
        /// </summary>
        void btnSend_Click(object sender, EventArgs e)
        {
            var message = new IXLAVO.Integriti.DbObjects.Messages.ReviewPointerManipulationMessage()
            {
                IsManual = m_radioManualControl.Checked,
                ControllerID = m_controller.ID,
                StartTimeUTC = m_editDate.DateTime.ToUniversalTime(),
                NumberOfEvents = int.TryParse(m_txtLimit.Text, out int limit) ? limit : 0,
                ReviewMode = (IXLAVO.Integriti.DbObjects.Controller.ReviewSyncModes)m_cboAutoStreamingMode.EditValue,
            };
            ClientContext.ClientSession.Services.HardwareServices.MoveReviewPointer(message);
        }

        /// <summary>
        /// When we move between manual and automatic
        /// </summary>
        private void RadioCheckChanged(object sender, EventArgs e)
        {
            if (m_radioAutomatic.Checked)
            {
                m_editDate.Enabled = m_timeSlider.Enabled = m_txtLimit.Enabled =
                lblLimitDescription.Enabled = lblTime.Enabled = lblDate.Enabled =
                lbl0000.Enabled = lbl1200.Enabled = lbl2359.Enabled = false;
                m_cboAutoStreamingMode.Enabled = true;
            }
            else
            {
                m_editDate.Enabled = m_timeSlider.Enabled = m_txtLimit.Enabled =
                lblLimitDescription.Enabled = lblTime.Enabled = lblDate.Enabled =
                lbl0000.Enabled = lbl1200.Enabled = lbl2359.Enabled = true;
                m_cboAutoStreamingMode.Enabled = false;
            }
        }

        /// <summary>
        /// Sync slider and picker
        /// </summary>
        void datePicker_EditValueChanged(object sender, EventArgs e)
        {
            m_disableTimeChange = true;
            m_timeSlider.Value = (int)m_editDate.DateTime.TimeOfDay.TotalMinutes;
            m_disableTimeChange = false;
        }

        /// <summary>
        /// Sync picker and slider
        /// </summary>
        void timeSlider_EditValueChanged(object sender, EventArgs e)
        {
            if (!m_disableTimeChange)
            {
                m_editDate.DateTime = m_editDate.DateTime.Date + TimeSpan.FromMinutes(m_timeSlider.Value);
            }
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_timeSlider = new DevExpress.XtraEditors.TrackBarControl();
            this.m_editDate = new DevExpress.XtraEditors.DateEdit();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.lblDate = new DevExpress.XtraEditors.LabelControl();
            this.lblTime = new DevExpress.XtraEditors.LabelControl();
            this.lblLimitDescription = new DevExpress.XtraEditors.LabelControl();
            this.btnSend = new DevExpress.XtraEditors.SimpleButton();
            this.lbl0000 = new DevExpress.XtraEditors.LabelControl();
            this.lbl2359 = new DevExpress.XtraEditors.LabelControl();
            this.lbl1200 = new DevExpress.XtraEditors.LabelControl();
            this.m_radioManualControl = new DevExpress.XtraEditors.CheckEdit();
            this.m_radioAutomatic = new DevExpress.XtraEditors.CheckEdit();
            this.m_cboAutoStreamingMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_txtLimit = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSlider.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioManualControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioAutomatic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboAutoStreamingMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtLimit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_timeSlider
            // 
            this.m_timeSlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_timeSlider.EditValue = 720;
            this.m_timeSlider.Location = new System.Drawing.Point(59, 55);
            this.m_timeSlider.Name = "m_timeSlider";
            this.m_timeSlider.Properties.Maximum = 1439;
            this.m_timeSlider.Properties.TickFrequency = 15;
            this.m_timeSlider.Size = new System.Drawing.Size(376, 45);
            this.m_timeSlider.TabIndex = 0;
            this.m_timeSlider.Value = 720;
            this.m_timeSlider.EditValueChanged += new System.EventHandler(this.timeSlider_EditValueChanged);
            // 
            // m_editDate
            // 
            this.m_editDate.EditValue = null;
            this.m_editDate.Location = new System.Drawing.Point(68, 33);
            this.m_editDate.Name = "m_editDate";
            this.m_editDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDate.Properties.DisplayFormat.FormatString = "G";
            this.m_editDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.m_editDate.Properties.EditFormat.FormatString = "G";
            this.m_editDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.m_editDate.Properties.Mask.EditMask = "G";
            this.m_editDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.m_editDate.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            this.m_editDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDate.Size = new System.Drawing.Size(205, 20);
            this.m_editDate.TabIndex = 1;
            this.m_editDate.EditValueChanged += new System.EventHandler(this.datePicker_EditValueChanged);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(360, 192);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = IXLAVO.Util.TS.Translate("Close");
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(30, 36);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(23, 13);
            this.lblDate.TabIndex = 3;
            this.lblDate.Text = IXLAVO.Util.TS.Translate("Date");
            // 
            // lblTime
            // 
            this.lblTime.Location = new System.Drawing.Point(30, 64);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(22, 13);
            this.lblTime.TabIndex = 4;
            this.lblTime.Text = IXLAVO.Util.TS.Translate("Time");
            // 
            // lblLimitDescription
            // 
            this.lblLimitDescription.Location = new System.Drawing.Point(59, 112);
            this.lblLimitDescription.Name = "lblLimitDescription";
            this.lblLimitDescription.Size = new System.Drawing.Size(231, 13);
            this.lblLimitDescription.TabIndex = 7;
            this.lblLimitDescription.Text = IXLAVO.Util.TS.Translate("Limit number of events the Controller will stream");
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSend.Location = new System.Drawing.Point(12, 192);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 8;
            this.btnSend.Text = IXLAVO.Util.TS.Translate("Move");
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lbl0000
            // 
            this.lbl0000.Location = new System.Drawing.Point(59, 87);
            this.lbl0000.Name = "lbl0000";
            this.lbl0000.Size = new System.Drawing.Size(28, 13);
            this.lbl0000.TabIndex = 9;
            this.lbl0000.Text = IXLAVO.Util.TS.Translate("00:00");
            // 
            // lbl2359
            // 
            this.lbl2359.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl2359.Location = new System.Drawing.Point(407, 87);
            this.lbl2359.Name = "lbl2359";
            this.lbl2359.Size = new System.Drawing.Size(28, 13);
            this.lbl2359.TabIndex = 10;
            this.lbl2359.Text = IXLAVO.Util.TS.Translate("23:59");
            // 
            // lbl1200
            // 
            this.lbl1200.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.lbl1200.Location = new System.Drawing.Point(233, 87);
            this.lbl1200.Name = "lbl1200";
            this.lbl1200.Size = new System.Drawing.Size(28, 13);
            this.lbl1200.TabIndex = 11;
            this.lbl1200.Text = IXLAVO.Util.TS.Translate("12:00");
            // 
            // m_radioManualControl
            // 
            this.m_radioManualControl.EditValue = true;
            this.m_radioManualControl.Location = new System.Drawing.Point(12, 7);
            this.m_radioManualControl.Name = "m_radioManualControl";
            this.m_radioManualControl.Properties.Caption = IXLAVO.Util.TS.Translate("Manual Control");
            this.m_radioManualControl.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.m_radioManualControl.Properties.RadioGroupIndex = 0;
            this.m_radioManualControl.Size = new System.Drawing.Size(252, 19);
            this.m_radioManualControl.TabIndex = 12;
            this.m_radioManualControl.CheckedChanged += new System.EventHandler(this.RadioCheckChanged);
            // 
            // m_radioAutomatic
            // 
            this.m_radioAutomatic.Location = new System.Drawing.Point(12, 148);
            this.m_radioAutomatic.Name = "m_radioAutomatic";
            this.m_radioAutomatic.Properties.Caption = IXLAVO.Util.TS.Translate("Auto");
            this.m_radioAutomatic.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.m_radioAutomatic.Properties.RadioGroupIndex = 0;
            this.m_radioAutomatic.Size = new System.Drawing.Size(84, 19);
            this.m_radioAutomatic.TabIndex = 13;
            this.m_radioAutomatic.TabStop = false;
            this.m_radioAutomatic.CheckedChanged += new System.EventHandler(this.RadioCheckChanged);
            // 
            // m_cboAutoStreamingMode
            // 
            this.m_cboAutoStreamingMode.Enabled = false;
            this.m_cboAutoStreamingMode.Location = new System.Drawing.Point(68, 148);
            this.m_cboAutoStreamingMode.Name = "m_cboAutoStreamingMode";
            this.m_cboAutoStreamingMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboAutoStreamingMode.Size = new System.Drawing.Size(205, 20);
            this.m_cboAutoStreamingMode.TabIndex = 14;
            // 
            // m_txtLimit
            // 
            this.m_txtLimit.Location = new System.Drawing.Point(296, 109);
            this.m_txtLimit.Name = "m_txtLimit";
            this.m_txtLimit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.m_txtLimit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.m_txtLimit.Size = new System.Drawing.Size(90, 20);
            this.m_txtLimit.TabIndex = 5;
            // 
            // MoveReviewPointerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(447, 227);
            this.Controls.Add(this.m_cboAutoStreamingMode);
            this.Controls.Add(this.m_radioAutomatic);
            this.Controls.Add(this.m_radioManualControl);
            this.Controls.Add(this.lbl1200);
            this.Controls.Add(this.lbl2359);
            this.Controls.Add(this.lbl0000);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.lblLimitDescription);
            this.Controls.Add(this.m_txtLimit);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.m_editDate);
            this.Controls.Add(this.m_timeSlider);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmReviewPointerManipulation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Move Review Pointer");
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSlider.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timeSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioManualControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioAutomatic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboAutoStreamingMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtLimit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
