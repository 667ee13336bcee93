using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace App.Schematics
{
    /// <summary>
    /// The client's wait form: a caption and a description over a progress marker.
    /// </summary>
    public class DefaultWaitForm : WaitForm
    {
        private readonly ProgressPanel m_progressPanel = new ProgressPanel { Dock = DockStyle.Fill };

        public DefaultWaitForm()
        {
            ClientSize = new Size(300, 66);
            Controls.Add(m_progressPanel);
        }

        public override void SetCaption(string caption) => m_progressPanel.Caption = caption;

        public override void SetDescription(string description) => m_progressPanel.Description = description;
    }
}
