using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting.BarCode;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Edits a card barcode's settings: its symbology (one of the generators a card may store), the
    /// symbology's own options and whether the text is shown. OK writes them to the barcode.
    /// </summary>
    public class BarcodeSettingsForm : Form
    {
        private readonly ComboBox cmbSymbology = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkShowText = new CheckBox { Dock = DockStyle.Top };
        private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        private BarcodeSettingsForm(BarCodeControl barcode)
        {
            Text = TS.Translate("Barcode Settings");
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            Size = new Size(380, 420);
            chkShowText.Text = TS.Translate("Show Text");
            chkShowText.Checked = barcode.ShowText;

            // The current generator is edited as it is; another choice starts with a new generator.
            var current = barcode.Symbology;
            foreach (var type in PhotoIdTypeRegistry.GetKnownTypes().Where(t => typeof(BarCodeGeneratorBase).IsAssignableFrom(t) && !t.IsAbstract))
                cmbSymbology.Items.Add(current != null && current.GetType() == type ? current : Activator.CreateInstance(type));
            cmbSymbology.Format += (s, e) => e.Value = ((BarCodeGeneratorBase)e.ListItem).SymbologyCode.ToString();
            cmbSymbology.SelectedIndexChanged += (s, e) => grid.SelectedObject = cmbSymbology.SelectedItem;
            cmbSymbology.SelectedItem = cmbSymbology.Items.Cast<object>().FirstOrDefault(i => i == current);

            var ok = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(grid);
            Controls.Add(chkShowText);
            Controls.Add(cmbSymbology);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Shows the dialog for the barcode; true when its settings were changed.</summary>
        public static bool EditBarcodeSettings(BarCodeControl barcode)
        {
            using (var form = new BarcodeSettingsForm(barcode))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                if (form.cmbSymbology.SelectedItem is BarCodeGeneratorBase symbology)
                    barcode.Symbology = symbology;
                barcode.ShowText = form.chkShowText.Checked;
                return true;
            }
        }
    }
}
