using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// A dialog that hosts an editor control which edits its DataSource.
    /// </summary>
    public class GenericEditForm : XtraForm
    {
        private GenericEditForm(string caption, string prompt, Control editorControl)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(editorControl.Width, editorControl.Height + 40);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var ok = new SimpleButton { Text = TS.Translate("OK"), DialogResult = DialogResult.OK };
            var cancel = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            editorControl.Dock = DockStyle.Fill;
            Controls.Add(editorControl);
            if (!string.IsNullOrEmpty(prompt))
                Controls.Add(new LabelControl { Text = prompt, Dock = DockStyle.Top, Padding = new Padding(4) });
            Controls.Add(buttons);
        }

        /// <summary>
        /// Edits the value in the editor control (an <see cref="IDataSourceEditor"/>); returns the edited
        /// value after OK, or the value unchanged when cancelled.
        /// </summary>
        public static object EditValue(string caption, string prompt, Control editorControl, object value)
        {
            var editor = editorControl as IDataSourceEditor;
            if (editor == null)
                return value;
            editor.DataSource = value;
            using (var form = new GenericEditForm(caption, prompt, editorControl))
                return form.ShowDialog() == DialogResult.OK ? editor.DataSource : value;
        }
    }
}
