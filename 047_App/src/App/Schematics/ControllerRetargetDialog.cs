using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Asks which controller each partition found in imported data should move to.
    /// </summary>
    public class ControllerRetargetDialog : XtraForm
    {
        private readonly Dictionary<ushort, ComboBox> choices = new Dictionary<ushort, ComboBox>();

        public ControllerRetargetDialog(IEnumerable<ushort> partitions)
        {
            Text = TS.Translate("Retarget Controller");
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            var controllers = ClientContext.ClientSession.DataServices.ListAll<Controller>();
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            foreach (ushort partition in partitions.OrderBy(p => p))
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 240, DisplayMember = "Name" };
                combo.Items.AddRange(controllers.Cast<object>().ToArray());
                // The controller that holds the partition now is preselected, so an untouched row keeps its IDs.
                combo.SelectedItem = controllers.FirstOrDefault(c => c.PartitionID == partition);
                table.Controls.Add(new Label { Text = TS.TranslateFS("Partition {0}", partition), AutoSize = true });
                table.Controls.Add(combo);
                choices[partition] = combo;
            }
            Height = 120 + 30 * choices.Count;
            var btnOk = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Maps each old partition to the chosen controller's partition; partitions left without a
        /// choice are not in the map. Null when the operator cancels.
        /// </summary>
        public static Dictionary<ushort, ushort> ShowRetargetDialog(IEnumerable<ushort> partitions)
        {
            using (var dialog = new ControllerRetargetDialog(partitions))
            {
                if (dialog.ShowDialog(ClientMetadataHolder.Instance?.MainForm) != DialogResult.OK)
                    return null;
                return dialog.choices.Where(c => c.Value.SelectedItem is Controller)
                    .ToDictionary(c => c.Key, c => ((Controller)c.Value.SelectedItem).PartitionID);
            }
        }
    }
}
