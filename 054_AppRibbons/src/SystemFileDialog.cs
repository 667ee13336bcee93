using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using Singletons;

namespace App.Ribbons
{
    /// <summary>
    /// The installer's details of the system (name, client code, notes) and the file it is saved
    /// to. OK stores the details (made on first use); with a fixed file only the details change.
    /// </summary>
    public class SystemFileDialog : XtraForm
    {
        private readonly TextEdit txtSystemName = new TextEdit { Dock = DockStyle.Fill };
        private readonly TextEdit txtClientCode = new TextEdit { Dock = DockStyle.Fill };
        private readonly MemoEdit txtSystemNotes = new MemoEdit { Dock = DockStyle.Fill };
        private readonly TextEdit txtFileName = new TextEdit { Dock = DockStyle.Fill };
        private readonly SimpleButton btnBrowse = new SimpleButton { Text = "...", Width = 30 };
        private readonly InstallerSystemDetails details;

        public SystemFileDialog(string caption, bool fileNameFixed, string fileName)
        {
            Text = TS.Translate(caption);
            Width = 450;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;

            details = ClientSession.Current.DataServices.CreateQuery<InstallerSystemDetails>().FirstResult() ?? new InstallerSystemDetails();
            txtSystemName.Text = details.SystemName;
            txtClientCode.Text = details.ClientCode;
            txtSystemNotes.Text = details.SystemNotes;
            txtFileName.Text = fileName;
            txtFileName.Properties.ReadOnly = fileNameFixed;
            btnBrowse.Enabled = !fileNameFixed;
            btnBrowse.Click += BrowseClick;

            var ok = new SimpleButton { Text = TS.Translate("OK"), DialogResult = DialogResult.OK };
            var cancel = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel };
            ok.Click += OkClick;
            AcceptButton = ok;
            CancelButton = cancel;

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 5 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            AddRow(table, 0, TS.Translate("System Name"), txtSystemName);
            AddRow(table, 1, TS.Translate("Client Code"), txtClientCode);
            AddRow(table, 2, TS.Translate("Notes"), txtSystemNotes);
            AddRow(table, 3, TS.Translate("File"), txtFileName);
            table.Controls.Add(btnBrowse, 2, 3);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            table.Controls.Add(buttons, 0, 4);
            table.SetColumnSpan(buttons, 3);
            Controls.Add(table);
        }

        public string FileName => txtFileName.Text;

        private static void AddRow(TableLayoutPanel table, int row, string label, Control editor)
        {
            table.Controls.Add(new LabelControl { Text = label, AutoSize = true }, 0, row);
            table.Controls.Add(editor, 1, row);
        }

        private void BrowseClick(object sender, EventArgs e)
        {
            using (var sfd = new SaveFileDialog { FileName = txtFileName.Text, Title = Text })
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                    txtFileName.Text = sfd.FileName;
            }
        }

        private void OkClick(object sender, EventArgs e)
        {
            // A new system file needs a name to be saved under.
            if (string.IsNullOrWhiteSpace(FileName))
            {
                DialogResult = DialogResult.None;
                XtraMessageBox.Show(TS.Translate("Choose the file to save the system to."), Text);
                return;
            }

            details.SystemName = txtSystemName.Text;
            details.ClientCode = txtClientCode.Text;
            details.SystemNotes = txtSystemNotes.Text;
            ClientSession.Current.DataServices.SaveEntity(details);
        }
    }
}
