/*
 * A wait window with a progress bar, a status label and a stop button, which runs a supplied
 * action once the form is first shown. The Shown handler invokes the action registered through
 * SetCompletionCallback, so it must be registered before the form is shown. That action can report
 * status through UpdateProgress, and pressing stop sets DialogResult to Cancel and closes the
 * form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Util;

namespace App.Grid
{
	public class ProgressDialog : XtraForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Action _waitAction;

		private ProgressBarControl progressBarControl1;

		private SimpleButton simpleButton1;

		private Label labelControl1;

		public ProgressDialog()
		{
			InitializeComponent();
		}

		public void SetCompletionCallback(System.Action waitAction)
		{
			_waitAction = waitAction;
		}

		private void WaitForm_Shown(object sender, EventArgs e)
		{
			_waitAction();
		}

		/// <summary>
		/// The maximum is set before the value on each call, e.g. (3, 10, text) shows 3 of 10 with
		/// text below the bar.
		/// </summary>
		public void UpdateProgress(int progress, int maximum, string text)
		{
			progressBarControl1.Properties.Maximum = maximum;
			progressBarControl1.EditValue = progress;
			labelControl1.Text = text;
		}

		private void simpleButton1_Click(object sender, EventArgs e)
		{
			// The Cancel result lets the caller tell a stop apart from normal completion.
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
			base.SuspendLayout();
			// 
			// progressBarControl1
			// 
			this.progressBarControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBarControl1.Location = new System.Drawing.Point(12, 14);
			this.progressBarControl1.Name = "progressBarControl1";
			this.progressBarControl1.Size = new System.Drawing.Size(482, 18);
			this.progressBarControl1.TabIndex = 0;
			// 
			// simpleButton1
			// 
			this.simpleButton1.Location = new System.Drawing.Point(501, 12);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(75, 23);
			this.simpleButton1.TabIndex = 1;
			this.simpleButton1.Text = IXLAVO.Util.TS.Translate("MAIN_VIEW_STOP");
			this.simpleButton1.Click += new System.EventHandler(simpleButton1_Click);
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(12, 44);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(564, 40);
			this.labelControl1.TabIndex = 2;
			this.labelControl1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// ProgressDialog
			// 
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(588, 93);
			base.Controls.Add(this.labelControl1);
			base.Controls.Add(this.simpleButton1);
			base.Controls.Add(this.progressBarControl1);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "WaitForm";
			base.ShowIcon = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = IXLAVO.Util.TS.Translate("PLEASE_WAIT");
			base.Shown += new System.EventHandler(WaitForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
			base.ResumeLayout(false);
		}
	}
}
