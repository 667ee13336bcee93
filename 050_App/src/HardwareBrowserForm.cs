using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Shows the source of a packet as a filter and the packet's details.
    /// </summary>
    public sealed class HardwareBrowserForm : Form
    {
        private readonly TextBox filterTextBox = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox detailsTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 9f) };

        public HardwareBrowserForm()
        {
            Text = "Hardware";
            ClientSize = new Size(600, 400);
            Controls.Add(detailsTextBox);
            Controls.Add(filterTextBox);
        }

        public string FilterPlaceholder
        {
            get { return filterTextBox.Text; }
            set { filterTextBox.Text = value; }
        }

        public string DefaultDetails
        {
            get { return detailsTextBox.Text; }
            set { detailsTextBox.Text = value; }
        }
    }
}
