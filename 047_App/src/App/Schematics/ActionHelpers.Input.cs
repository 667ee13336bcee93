using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    public static partial class ActionHelpers
    {
        /// <summary>
        /// Asks the operator to pick one value of the enum, starting at defaultValue; null when cancelled.
        /// </summary>
        public static T? GetUserInputFromEnum<T>(IWin32Window owner, string title, string prompt, T defaultValue) where T : struct, Enum
        {
            using (var form = new XtraForm { Text = title, StartPosition = FormStartPosition.CenterParent, Width = 360, Height = 150 })
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
                combo.Items.AddRange(Enum.GetValues(typeof(T)).Cast<object>().Distinct().ToArray());
                combo.SelectedItem = defaultValue;
                var btnOk = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                var btnCancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
                buttons.Controls.Add(btnOk);
                buttons.Controls.Add(btnCancel);
                form.Controls.Add(combo);
                form.Controls.Add(new Label { Text = prompt, Dock = DockStyle.Top });
                form.Controls.Add(buttons);
                form.AcceptButton = btnOk;
                form.CancelButton = btnCancel;
                if (form.ShowDialog(owner) != DialogResult.OK || !(combo.SelectedItem is T value))
                    return null;
                return value;
            }
        }
    }
}
