using System;
using System.Windows.Forms;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Asks for a length of time (door unlock, aux on, alert mute). The suggested span is shown in
    /// the parser's form (for example 0:05:00); when the span may not be changed it is shown
    /// read-only and only confirmed.
    /// </summary>
    public class SelectTimeSpanForm : DevExpress.XtraEditors.XtraForm
    {
        readonly TextBox txtTimeSpan = new TextBox { Dock = DockStyle.Top };

        SelectTimeSpanForm(string prompt, TimeSpan suggested, bool editable)
        {
            Text = prompt;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(260, 80);
            txtTimeSpan.Text = suggested.ToString();
            txtTimeSpan.ReadOnly = !editable;
            var ok = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(txtTimeSpan);
            Controls.Add(cancel);
            Controls.Add(ok);
            Controls.Add(new Label { Text = prompt, Dock = DockStyle.Top });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The chosen span, or null when the dialog is cancelled.</summary>
        public static TimeSpan? PromptTimeSpan(string prompt, TimeSpan suggested, bool editable)
        {
            using (var form = new SelectTimeSpanForm(prompt, suggested, editable))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                return TimeSpanParser.ParseTimeSpan(form.txtTimeSpan.Text);
            }
        }
    }
}
