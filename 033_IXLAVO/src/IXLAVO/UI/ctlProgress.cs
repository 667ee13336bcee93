/*
 * A progress strip control with two views: a running view (progress panel plus bar) and a
 * completed view (result icon with caption and description labels). UpdateProgress and UpdateFrom
 * drive the running view and mirror the same values onto the form's taskbar button through
 * TaskbarAssistant. SetCompletedSuccess, SetCompletedWarning and SetCompletedError switch to the
 * completed view. InitializeUI attaches the taskbar helper to the hosting form, so it needs to run
 * after the control is placed on a form. Cancel and finish clicks are passed to callers as events.
 */
using Core;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;
using IXLAVO.Util;
using System;

namespace IXLAVO.UI
{
    public partial class ctlProgress : XtraUserControl
    {
        /// <summary>
        /// Raised when the cancel button is clicked, with this control as sender; with no handler
        /// the click does nothing.
        /// </summary>
        public event EventHandler CancelButtonPressed;

        /// <summary>
        /// Raised when the finish button is clicked; that button is shown only in the completed
        /// view while buttons are enabled.
        /// </summary>
        public event EventHandler FinishButtonPressed;

        /// <summary>
        /// Shows progress on the hosting form's taskbar button; it has no parent until InitializeUI
        /// sets one.
        /// </summary>
        private readonly DevExpress.Utils.Taskbar.TaskbarAssistant taskBar =
            new DevExpress.Utils.Taskbar.TaskbarAssistant();

        public ctlProgress()
        {
            InitializeComponent();

            // Copies the panel's caption and description fonts to the labels, so the completed
            // view uses the same text style as the running view.
            this.lblCaption.Appearance.Font = this.progressPanelEx1.AppearanceCaption.Font;
            this.lblDesc.Appearance.Font = this.progressPanelEx1.AppearanceDescription.Font;
        }

        public void InitializeUI()
        {
            // FindForm returns null while the control is not yet on a form, so the taskbar would
            // have no parent.
            taskBar.ParentControl = this.FindForm();

            Caption = TS.Translate("Vui lòng đợi");
            Description = TS.Translate("Đang tải dữ liệu...");

            this.Visible = true;
        }

        public string Caption
        {
            get { return progressPanelEx1.Caption; }
            set
            {
                // The chained assignment puts the same text into both the panel and the label, so
                // both views stay in step.
                this.lblCaption.Text = progressPanelEx1.Caption = value;
            }
        }

        public string Description
        {
            get { return progressPanelEx1.Description; }
            set
            {
                this.lblDesc.Text = progressPanelEx1.Description = value ?? "".Replace("\r\n", Environment.NewLine);
            }
        }

        public bool CanCancel
        {
            get { return this.btnCancel.Enabled; }
            set { this.btnCancel.Enabled = value; }
        }

        private bool mShowButtons = true;

        public bool ButtonsVisible
        {
            get { return this.mShowButtons; }
            set
            {
                // An unchanged value returns early and avoids a needless resize pass.
                if (this.mShowButtons == value)
                {
                    return;
                }
                this.mShowButtons = value;

                this.btnCancel.Visible = value;

                // The bar's width depends on whether the cancel button is visible, so it is
                // recomputed here.
                ctlProgress_Resize(null, null);
            }
        }

        public void UpdateProgress(int current, int total)
        {
            // The first update after a completed view switches back to the running view; layout is
            // suspended so the swap is applied as one change.
            if (!this.progressPanelEx1.Visible)
            {
                SuspendLayout();
                try
                {
                    this.progressPanelEx1.Visible = true;
                    this.tLabels.Visible = false;
                    if (mShowButtons)
                    {
                        this.btnCancel.Visible = true;
                        this.btnFinish.Visible = false;
                    }
                }
                finally
                {
                    ResumeLayout();
                }
            }
            // Example: current 3 and total 10 show the bar and the taskbar button about 30% full.
            this.pBar.Properties.Maximum = total;
            this.pBar.EditValue = current;

            taskBar.ProgressMode = DevExpress.Utils.Taskbar.Core.TaskbarButtonProgressMode.Normal;
            taskBar.ProgressMaximumValue = total;
            taskBar.ProgressCurrentValue = current;
        }

        public void SetCompletedSuccess()
        {
            SetCompletedImpl(Resources2.Icon_Tick);
        }

        public void SetCompletedWarning()
        {
            SetCompletedImpl(Resources2.Icon_Warning);
        }

        public void SetCompletedError()
        {
            SetCompletedImpl(Resources2.Icon_Cross);
        }

        private void SetCompletedImpl(SvgImage img)
        {
            // Clears the taskbar progress indicator once the work is finished.
            taskBar.ProgressMode = DevExpress.Utils.Taskbar.Core.TaskbarButtonProgressMode.NoProgress;

            SuspendLayout();
            try
            {
                // Fills the bar completely, whatever values were last reported.
                this.pBar.Properties.Maximum = 100;
                this.pBar.EditValue = 100;
                this.imShield.ImageOptions.SvgImage = img;
                this.progressPanelEx1.Visible = false;
                this.tLabels.Visible = true;
                this.lblCaption.Visible = this.lblDesc.Visible = true;

                if (mShowButtons)
                {
                    this.btnCancel.Visible = false;
                    this.btnFinish.Visible = true;
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        public void UpdateFrom(ProgressEventArgs e)
        {
            // When called from a worker thread, this blocks on Invoke and re-enters on the UI
            // thread.
            if (InvokeRequired)
            {
                _ = Invoke(new System.Windows.Forms.MethodInvoker(() => { UpdateFrom(e); }));
                return;
            }

            UpdateProgress(e.Current, e.Total);
            CanCancel = e.CanCancel;
            Description = e.Text;

            // Other statuses leave visibility and the current view unchanged.
            switch (e.Status)
            {
                case ProgressEventArgs.ProgressStatus.Connect:
                case ProgressEventArgs.ProgressStatus.Running:
                    this.Visible = true;
                    break;

                case ProgressEventArgs.ProgressStatus.Close:
                    this.Visible = false;
                    break;

                case ProgressEventArgs.ProgressStatus.CompletedWarning:
                    SetCompletedWarning();
                    break;

                case ProgressEventArgs.ProgressStatus.CompletedFail:
                    SetCompletedError();
                    break;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Copying the delegate to a local first keeps a handler removed between the null check
            // and the call from causing a null call.
            var evt = CancelButtonPressed;
            if (evt == null) return;

            evt(this, e);
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            var evt = FinishButtonPressed;
            if (evt == null) return;

            evt(this, e);
        }

        private void ctlProgress_Resize(object sender, EventArgs e)
        {
            // Doubling the bar's X keeps the right gap equal to the left padding. Example: width
            // 958, X 25 and cancel width 112 give 958 - 112 - 50 = 796; with cancel hidden the bar
            // is 908.
            pBar.Width =
                !this.btnCancel.Visible ?
                Width - this.pBar.Location.X * 2 :
                Width - this.btnCancel.Width - this.pBar.Location.X * 2;
        }
    }
}
