using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// A dialog that edits an object's properties in a property grid.
    /// </summary>
    public class PropertyEditorForm : XtraForm
    {
        private readonly SearchablePropertyGrid m_propertyGrid = new SearchablePropertyGrid { Dock = DockStyle.Fill };

        private PropertyEditorForm(string caption, string prompt, object item, bool allowCancel)
        {
            Text = caption;
            Size = new System.Drawing.Size(500, 600);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var ok = new SimpleButton { Text = TS.Translate("OK"), DialogResult = DialogResult.OK };
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            if (allowCancel)
            {
                var cancel = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel };
                buttons.Controls.Add(cancel);
                CancelButton = cancel;
            }
            Controls.Add(m_propertyGrid);
            if (!string.IsNullOrEmpty(prompt))
                Controls.Add(new LabelControl { Text = prompt, Dock = DockStyle.Top, Padding = new Padding(4) });
            Controls.Add(buttons);
            m_propertyGrid.SelectedObject = item;
        }

        /// <summary>
        /// Shows the item in a property grid; returns it after OK, or null when cancelled or when there is no item.
        /// </summary>
        public static object ShowEditor(string caption, string prompt, object item, bool allowCancel)
        {
            if (item == null)
                return null;
            using (var form = new PropertyEditorForm(caption, prompt, item, allowCancel))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                form.m_propertyGrid.CloseEditor();
                return item;
            }
        }
    }
}
