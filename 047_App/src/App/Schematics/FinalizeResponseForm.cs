/*
 * Lets the user type a response for a list of alerts and then mute, unclaim or finalize them. Mute
 * acts at once from its button handler, calling the mute service per alert, and leaves the dialog
 * open. Unclaim and Finalize only store the choice in ResultType and close the dialog. After
 * ShowDialog returns, ShowAndProcess reads that choice and the memo text and calls the matching
 * service for each alert inside a wait indicator. Closing the dialog any other way leaves
 * ResultType at None, so no further service call runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Util;

namespace App.Schematics
{
    public class FinalizeResponseForm : XtraForm
    {
        /// <summary>
        /// The alerts every button acts on; ShowAndProcess passes the same list here and iterates
        /// it again after the dialog closes.
        /// </summary>
        private List<Alert> _alert;
        private FormResult _resultType;
        private IContainer components;
        private MemoEdit memoEdit1;
        private PanelControl panelControl1;
        private SimpleButton btnMuteAlert;
        private SimpleButton btnUnclaimAlert;
        private SimpleButton btnFinalizeAlert;

        internal enum FormResult
        {
            None,
            Unclaim,
            Finalize
        }
        public FinalizeResponseForm(List<Alert> alert)
        {
            InitializeComponent();
            // Starts at None so that closing through the title bar leads ShowAndProcess to return
            // without acting.
            ResultType = FormResult.None;
            _alert = alert;
        }

        public string ResponseText
        {
            get { return this.memoEdit1.Text; }
        }

        internal FormResult ResultType
        {
            get { return _resultType; }
            set { _resultType = value; }
        }

        private void btnMuteAlert_Click(object sender, EventArgs e)
        {
            var ts = SelectTimeSpanForm.PromptTimeSpan("Mute Alert For: ", TimeSpan.FromMinutes(5), true);
            // A null span means the prompt was cancelled; nothing is muted and the dialog stays
            // open.
            if (ts == null)
                return;
            // The mute end is the current local time plus the chosen span, so accepting 5 minutes
            // mutes until five minutes from this moment.
            var later = DateTimeOffset.Now.Add( ts.Value );
            foreach (var alert in _alert)
            {
                // A failure for one alert is swallowed so the remaining alerts are still muted,
                // and the user gets no message.
                try
                {
                    ClientContext.ClientSession.Services.AlertServices.MuteAlert( alert.ID, later, ResponseText );
                }
                catch
                {
                    // ignored
                }
            }
        }
        private void btnUnclaimAlert_Click(object sender, EventArgs e)
        {
            ResultType = FormResult.Unclaim;
            Close();
        }
        private void btnFinalizeAlert_Click(object sender, EventArgs e)
        {
            ResultType = FormResult.Finalize;
            Close();
        }

        public static void ShowAndProcess(List<Alert> alert, bool terminate = false)
        {
            using (var frm = new FinalizeResponseForm(alert) )
            {
                // ShowDialog blocks until the form closes; the form is not yet disposed, so
                // ResultType and ResponseText can still be read.
                frm.ShowDialog();
                if (frm.ResultType == FormResult.None)
                    return;
                // The wait caption reads as Unclaiming or Finalizing to match the stored choice.
                using (new WaitFormScope(frm, TS.TranslateFS( "{0} Alerts", frm.ResultType == FormResult.Unclaim ? TS.Translate( "Unclaiming" ) : TS.Translate( "Finalizing" ) ), TS.Translate("Finalising Alerts with response") ))
                {

                    foreach (var g in alert)
                    {
                        if (frm.ResultType == FormResult.Unclaim)
                        {
                            // As with muting, an unclaim failure is swallowed per alert and the
                            // loop continues.
                            try
                            {
                                ClientContext.ClientSession.Services.AlertServices.UnClaimAlert( g.ID, frm.ResponseText );
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                        else if (frm.ResultType == FormResult.Finalize)
                        {
                            // A finalize failure is not caught: the exception leaves the loop, the
                            // remaining alerts are skipped, and both using blocks dispose on the
                            // way out.
                            ClientContext.ClientSession.Services.AlertServices.FinalizeAlert(g.ID, frm.ResponseText, terminate);
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.memoEdit1 = new MemoEdit();
            this.panelControl1 = new PanelControl();
            this.btnMuteAlert = new SimpleButton();
            this.btnUnclaimAlert = new SimpleButton();
            this.btnFinalizeAlert = new SimpleButton();
            ((ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // memoEdit1
            // 
            this.memoEdit1.Dock = DockStyle.Fill;
            this.memoEdit1.Location = new Point(5, 5);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new Size(601, 100);
            this.memoEdit1.TabIndex = 0;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnMuteAlert);
            this.panelControl1.Controls.Add(this.btnUnclaimAlert);
            this.panelControl1.Controls.Add(this.btnFinalizeAlert);
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Location = new Point(5, 105);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(601, 36);
            this.panelControl1.TabIndex = 1;
            // 
            // btnMuteAlert
            // 
            this.btnMuteAlert.Image = ImageResources.DBEdit_Alert_Mute_16x16;
            this.btnMuteAlert.Location = new Point(5, 6);
            this.btnMuteAlert.Name = "btnMuteAlert";
            this.btnMuteAlert.Size = new Size(75, 23);
            this.btnMuteAlert.TabIndex = 2;
            this.btnMuteAlert.Text = TS.Translate("Mute");
            this.btnMuteAlert.Click += new EventHandler(this.btnMuteAlert_Click);
            // 
            // btnUnclaimAlert
            // 
            this.btnUnclaimAlert.Image = ImageResources.DBEdit_Alert_Unclaim_16x16;
            this.btnUnclaimAlert.Location = new Point(440, 6);
            this.btnUnclaimAlert.Name = "btnUnclaimAlert";
            this.btnUnclaimAlert.Size = new Size(75, 23);
            this.btnUnclaimAlert.TabIndex = 1;
            this.btnUnclaimAlert.Text = TS.Translate("Un-Claim");
            this.btnUnclaimAlert.Click += new EventHandler(this.btnUnclaimAlert_Click);
            // 
            // btnFinalizeAlert
            // 
            this.btnFinalizeAlert.Image = ImageResources.DBEdit_Alert_Finalize_16x16;
            this.btnFinalizeAlert.Location = new Point(521, 6);
            this.btnFinalizeAlert.Name = "btnFinalizeAlert";
            this.btnFinalizeAlert.Size = new Size(75, 23);
            this.btnFinalizeAlert.TabIndex = 0;
            this.btnFinalizeAlert.Text = TS.Translate("Finalize");
            this.btnFinalizeAlert.Click += new EventHandler(this.btnFinalizeAlert_Click);
            // 
            // FinalizeResponseForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(611, 146);
            this.Controls.Add(this.memoEdit1);
            this.Controls.Add(this.panelControl1);
            this.Name = "frmFinalizeWithResponse";
            this.Padding = new Padding(5);
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Finalize Response");
            ((ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
