using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace App.Schematics
{
    /// <summary>
    /// The wait form shown while entities are loaded, saved or transferred: a caption and a description.
    /// </summary>
    public class EntityDialogOwner : WaitForm
    {
        private readonly ProgressPanel m_progressPanel = new ProgressPanel { Dock = DockStyle.Fill };

        public EntityDialogOwner()
        {
            ClientSize = new Size(300, 66);
            Controls.Add(m_progressPanel);
        }

        public override void SetCaption(string caption) => m_progressPanel.Caption = caption;

        public override void SetDescription(string description) => m_progressPanel.Description = description;
    }
}
