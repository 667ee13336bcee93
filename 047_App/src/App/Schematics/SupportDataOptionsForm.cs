using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Asks when the reported issue happened, what it was, and where to save the support data package.
    /// </summary>
    public class SupportDataOptionsForm : XtraForm
    {
        private readonly DateTimePicker dtIssueTime = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm" };
        private readonly TextBox txtDescription = new TextBox { Dock = DockStyle.Fill, Multiline = true };
        private readonly TextBox txtSaveLocation = new TextBox { Dock = DockStyle.Fill };

        public SupportDataOptionsForm()
        {
            Text = TS.Translate("Generate Support Data");
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            Height = 320;
            dtIssueTime.Value = DateTime.Now;
            var btnBrowse = new Button { Text = "...", Dock = DockStyle.Right, Width = 30 };
            btnBrowse.Click += (s, e) =>
            {
                using (var dlg = new SaveFileDialog { Filter = "Zip (*.zip)|*.zip", FileName = txtSaveLocation.Text })
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        txtSaveLocation.Text = dlg.FileName;
            };
            var savePanel = new Panel { Dock = DockStyle.Top, Height = 24 };
            savePanel.Controls.Add(txtSaveLocation);
            savePanel.Controls.Add(btnBrowse);
            var btnOk = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            Controls.Add(txtDescription);
            Controls.Add(savePanel);
            Controls.Add(dtIssueTime);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public DateTimeOffset IssueTime => new DateTimeOffset(dtIssueTime.Value);

        public string IssueDescription => txtDescription.Text;

        public string SaveLocation => txtSaveLocation.Text;
    }
}
