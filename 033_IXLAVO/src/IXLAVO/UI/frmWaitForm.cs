using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace IXLAVO.UI
{
    /// <summary>
    /// The wait form that WaitForm shows by default: a progress panel carrying the caption and the
    /// description.
    /// </summary>
    public class frmWaitForm : DevExpress.XtraWaitForm.WaitForm
    {
        private readonly ProgressPanel progressPanel1 = new ProgressPanel { Dock = DockStyle.Fill };

        public frmWaitForm()
        {
            ClientSize = new Size(246, 73);
            Controls.Add(progressPanel1);
        }

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
            progressPanel1.Caption = caption;
        }

        public override void SetDescription(string description)
        {
            base.SetDescription(description);
            progressPanel1.Description = description;
        }
    }
}
