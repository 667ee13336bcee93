using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace App.Ribbons
{
    /// <summary>
    /// The alert notifications the server sends this client, one line each, in a window that stays
    /// open while more arrive.
    /// </summary>
    public class NotificationForm : XtraForm
    {
        private readonly MemoEdit messages = new MemoEdit { Dock = DockStyle.Fill };

        public NotificationForm()
        {
            Width = 400;
            Height = 250;
            StartPosition = FormStartPosition.CenterParent;
            messages.Properties.ReadOnly = true;
            Controls.Add(messages);
        }

        public void AppendText(string text)
        {
            messages.Text += text + Environment.NewLine;
        }
    }
}
