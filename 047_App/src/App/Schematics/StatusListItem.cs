using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace App.Schematics
{
    /// <summary>
    /// One row of the StatusListControl: the item's name, then its value as text or as an image.
    /// </summary>
    public class StatusListItem : XtraUserControl
    {
        private readonly LabelControl lblName = new LabelControl { Dock = DockStyle.Left, Width = 150 };
        private readonly LabelControl lblValue = new LabelControl { Dock = DockStyle.Fill };
        private readonly PictureEdit picValue = new PictureEdit { Dock = DockStyle.Left, Width = 20 };

        public StatusListItem()
        {
            Height = 22;
            Controls.Add(lblValue);
            Controls.Add(picValue);
            Controls.Add(lblName);
        }

        public void SetText(string name, string text)
        {
            lblName.Text = name;
            lblValue.Text = text;
            picValue.Visible = false;
        }

        public void SetTextAndImage(string name, object image)
        {
            lblName.Text = name;
            lblValue.Text = string.Empty;
            picValue.EditValue = image;
            picValue.Visible = true;
        }
    }
}
