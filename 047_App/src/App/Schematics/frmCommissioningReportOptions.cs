/*
 * Two modal option dialogs for reports, each with output-format radio buttons, give the caller a
 * report object and a CSV flag. The commissioning dialog creates its report with Format set to
 * ContactID and binds it through bindingSource, so the Reporting Format and Mapping combos write
 * the user's choices straight into that object. The list-contents dialog builds a default report
 * that none of its controls edit. Callers read Report and CsvOutput after the dialog returns
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using guid = System.Guid;
using TS = IXLAVO.Util.TS;


namespace App.Schematics
{
	public class CommissioningReportOptionsForm : DevExpress.XtraEditors.XtraForm
	{
		public CommissioningReportOptionsForm()
		{
			InitializeComponent();
			// The predicate is evaluated per enum value; only ContactID gives true here, while the
			// mapping list below passes true for every value.
			ActionHelpers.PopulateEnumItems<IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat>(m_editReportingFormat.Properties, format => format == IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat.ContactID);
			ActionHelpers.PopulateEnumItems<IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType>(m_editMapping.Properties, mapType => true);
			m_report = new IXLAVO.Integriti.DbObjects.Reports.AlarmCommsCommissioningReport { Format = IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat.ContactID };
			// Must run after InitializeComponent, which sets the DataSource to the report type;
			// done earlier, that line would replace this instance and the combos would not write
			// into m_report.
			bindingSource.DataSource = m_report;
		}

		/// <summary>
		/// Both radio CheckEdits share RadioGroupIndex 0, so checking one clears the other; Human
		/// Readable starts checked, so this stays false until CSV is picked.
		/// </summary>
		public bool CsvOutput
		{
			get
			{
				return m_chkCSV.Checked;
			}
		}

		public IXLAVO.Integriti.DbObjects.Reports.AlarmCommsCommissioningReport Report
		{
			get
			{
				return m_report;
			}
		}

		/// <summary>
		/// Cancel needs no handler: btnCancel's DialogResult is Cancel and it is the form's
		/// CancelButton, so Esc also closes with Cancel.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			base.DialogResult = System.Windows.Forms.DialogResult.OK;
			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			btnOk = new DevExpress.XtraEditors.SimpleButton();
			btnCancel = new DevExpress.XtraEditors.SimpleButton();
			lblCIDMapping = new DevExpress.XtraEditors.LabelControl();
			m_editMapping = new DevExpress.XtraEditors.ImageComboBoxEdit();
			bindingSource = new System.Windows.Forms.BindingSource(components);
			lblReportingFormat = new DevExpress.XtraEditors.LabelControl();
			m_editReportingFormat = new DevExpress.XtraEditors.ImageComboBoxEdit();
			m_chkHumanReadable = new DevExpress.XtraEditors.CheckEdit();
			m_chkCSV = new DevExpress.XtraEditors.CheckEdit();
			lblOutputFormat = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)m_editMapping.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)bindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_editReportingFormat.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_chkHumanReadable.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_chkCSV.Properties).BeginInit();
			base.SuspendLayout();
			btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			btnOk.Image = ImageResources.DBEdit_OK_16x16;
			btnOk.Location = new System.Drawing.Point(232, 177);
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(75, 23);
			btnOk.TabIndex = 5;
			btnOk.Text = TS.Translate("OK");
			btnOk.Click += btnOk_Click;
			btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.ImageOptions.SvgImage = ImageResources.Icon_Cross;
			btnCancel.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			btnCancel.Location = new System.Drawing.Point(313, 177);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 4;
			btnCancel.Text = TS.Translate("Cancel");
			lblCIDMapping.Location = new System.Drawing.Point(64, 41);
			lblCIDMapping.Name = "lblCIDMapping";
			lblCIDMapping.Size = new System.Drawing.Size(40, 13);
			lblCIDMapping.TabIndex = 11;
			lblCIDMapping.Text = TS.Translate("Mapping");
			m_editMapping.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSource, "CIDMap", true));
			m_editMapping.Location = new System.Drawing.Point(110, 38);
			m_editMapping.Name = "m_editMapping";
			m_editMapping.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			m_editMapping.Size = new System.Drawing.Size(264, 20);
			m_editMapping.TabIndex = 10;
			bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Reports.AlarmCommsCommissioningReport);
			lblReportingFormat.Location = new System.Drawing.Point(20, 15);
			lblReportingFormat.Name = "lblReportingFormat";
			lblReportingFormat.Size = new System.Drawing.Size(84, 13);
			lblReportingFormat.TabIndex = 9;
			lblReportingFormat.Text = TS.Translate("Reporting Format");
			m_editReportingFormat.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSource, "Format", true));
			m_editReportingFormat.Location = new System.Drawing.Point(110, 12);
			m_editReportingFormat.Name = "m_editReportingFormat";
			m_editReportingFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			m_editReportingFormat.Size = new System.Drawing.Size(264, 20);
			m_editReportingFormat.TabIndex = 8;
			m_chkHumanReadable.EditValue = true;
			m_chkHumanReadable.Location = new System.Drawing.Point(121, 91);
			m_chkHumanReadable.Name = "m_chkHumanReadable";
			m_chkHumanReadable.Properties.Caption = TS.Translate("Human Readable");
			m_chkHumanReadable.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			m_chkHumanReadable.Properties.RadioGroupIndex = 0;
			m_chkHumanReadable.Size = new System.Drawing.Size(154, 19);
			m_chkHumanReadable.TabIndex = 12;
			m_chkCSV.Location = new System.Drawing.Point(281, 91);
			m_chkCSV.Name = "m_chkCSV";
			m_chkCSV.Properties.Caption = TS.Translate("CSV");
			m_chkCSV.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			m_chkCSV.Properties.RadioGroupIndex = 0;
			m_chkCSV.Size = new System.Drawing.Size(93, 19);
			m_chkCSV.TabIndex = 13;
			m_chkCSV.TabStop = false;
			lblOutputFormat.Location = new System.Drawing.Point(33, 93);
			lblOutputFormat.Name = "lblOutputFormat";
			lblOutputFormat.Size = new System.Drawing.Size(71, 13);
			lblOutputFormat.TabIndex = 14;
			lblOutputFormat.Text = TS.Translate("Output Format");
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = btnCancel;
			base.ClientSize = new System.Drawing.Size(400, 212);
			base.Controls.Add(lblOutputFormat);
			base.Controls.Add(m_chkCSV);
			base.Controls.Add(m_chkHumanReadable);
			base.Controls.Add(lblCIDMapping);
			base.Controls.Add(m_editMapping);
			base.Controls.Add(lblReportingFormat);
			base.Controls.Add(m_editReportingFormat);
			base.Controls.Add(btnOk);
			base.Controls.Add(btnCancel);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmCommissioningReportOptions";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = TS.Translate("Commissioning Report Options");
			((System.ComponentModel.ISupportInitialize)m_editMapping.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)bindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)m_editReportingFormat.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)m_chkHumanReadable.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)m_chkCSV.Properties).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private IXLAVO.Integriti.DbObjects.Reports.AlarmCommsCommissioningReport m_report;

		private System.ComponentModel.IContainer components;

		private DevExpress.XtraEditors.SimpleButton btnOk;

		private DevExpress.XtraEditors.SimpleButton btnCancel;

		private DevExpress.XtraEditors.LabelControl lblCIDMapping;

		private DevExpress.XtraEditors.ImageComboBoxEdit m_editMapping;

		private DevExpress.XtraEditors.LabelControl lblReportingFormat;

		private DevExpress.XtraEditors.ImageComboBoxEdit m_editReportingFormat;

		private DevExpress.XtraEditors.CheckEdit m_chkHumanReadable;

		private DevExpress.XtraEditors.CheckEdit m_chkCSV;

		private DevExpress.XtraEditors.LabelControl lblOutputFormat;

		private System.Windows.Forms.BindingSource bindingSource;
	}

	public class ListContentsReportOptionsForm : DevExpress.XtraEditors.XtraForm
	{
		public ListContentsReportOptionsForm()
		{
			InitializeComponent();
			m_report = new IXLAVO.Integriti.DbObjects.Reports.ListContentsReport();
		}

		public bool CsvOutput
		{
			get
			{
				return m_chkCSV.Checked;
			}
		}

		public IXLAVO.Integriti.DbObjects.Reports.ListContentsReport Report
		{
			get
			{
				return m_report;
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
				base.DialogResult = System.Windows.Forms.DialogResult.OK;
				base.Close();
		}

		/// <summary>
		/// This InitializeComponent never creates components, so it stays null and the guard skips
		/// it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
				base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lblOutputFormat = new DevExpress.XtraEditors.LabelControl();
			m_chkCSV = new DevExpress.XtraEditors.CheckEdit();
			m_chkHumanReadable = new DevExpress.XtraEditors.CheckEdit();
			btnOk = new DevExpress.XtraEditors.SimpleButton();
			btnCancel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)m_chkCSV.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)m_chkHumanReadable.Properties).BeginInit();
			base.SuspendLayout();
			lblOutputFormat.Location = new System.Drawing.Point(8, 14);
			lblOutputFormat.Name = "lblOutputFormat";
			lblOutputFormat.Size = new System.Drawing.Size(71, 13);
			lblOutputFormat.TabIndex = 17;
			lblOutputFormat.Text = TS.Translate("Output Format");
			m_chkCSV.Location = new System.Drawing.Point(256, 12);
			m_chkCSV.Name = "m_chkCSV";
			m_chkCSV.Properties.Caption = TS.Translate("CSV");
			m_chkCSV.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			m_chkCSV.Properties.RadioGroupIndex = 0;
			m_chkCSV.Size = new System.Drawing.Size(93, 19);
			m_chkCSV.TabIndex = 16;
			m_chkCSV.TabStop = false;
			m_chkHumanReadable.EditValue = true;
			m_chkHumanReadable.Location = new System.Drawing.Point(96, 12);
			m_chkHumanReadable.Name = "m_chkHumanReadable";
			m_chkHumanReadable.Properties.Caption = TS.Translate("Human Readable");
			m_chkHumanReadable.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			m_chkHumanReadable.Properties.RadioGroupIndex = 0;
			m_chkHumanReadable.Size = new System.Drawing.Size(154, 19);
			m_chkHumanReadable.TabIndex = 15;
			btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			btnOk.Image = ImageResources.DBEdit_OK_16x16;
			btnOk.Location = new System.Drawing.Point(192, 46);
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(75, 23);
			btnOk.TabIndex = 19;
			btnOk.Text = TS.Translate("OK");
			btnOk.Click += btnOk_Click;
			btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.ImageOptions.SvgImage = ImageResources.Icon_Cross;
			btnCancel.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			btnCancel.Location = new System.Drawing.Point(273, 46);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 18;
			btnCancel.Text = TS.Translate("Cancel");
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(360, 81);
			base.Controls.Add(btnOk);
			base.Controls.Add(btnCancel);
			base.Controls.Add(lblOutputFormat);
			base.Controls.Add(m_chkCSV);
			base.Controls.Add(m_chkHumanReadable);
			base.Name = "frmListContentsReportOptions";
			base.ShowIcon = false;
			Text = TS.Translate("List Contents Report Options");
			((System.ComponentModel.ISupportInitialize)m_chkCSV.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)m_chkHumanReadable.Properties).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private IXLAVO.Integriti.DbObjects.Reports.ListContentsReport m_report;

		private System.ComponentModel.IContainer components;

		private DevExpress.XtraEditors.LabelControl lblOutputFormat;

		private DevExpress.XtraEditors.CheckEdit m_chkCSV;

		private DevExpress.XtraEditors.CheckEdit m_chkHumanReadable;

		private DevExpress.XtraEditors.SimpleButton btnOk;

		private DevExpress.XtraEditors.SimpleButton btnCancel;
	}
}
