using System.Windows.Forms;

namespace Singletons
{
    /// <summary>
    /// Asks for one line of text (the two-factor backup code); Value holds it after OK.
    /// </summary>
    public class InputDialog : DevExpress.XtraEditors.XtraForm
    {
        private readonly TextBox valueEdit = new TextBox { Dock = DockStyle.Top };
        private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

        public InputDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 60);
            Controls.Add(valueEdit);
            Controls.Add(okButton);
            AcceptButton = okButton;
        }

        public string Value => valueEdit.Text;
    }
}
