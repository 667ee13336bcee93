using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Asks for the card printer and the order in which card faces are printed.
    /// </summary>
    public class CardPrintSettingsForm : XtraForm
    {
        private readonly PrinterSettings printerSettings;
        private readonly ComboBox cmbPrinter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly ComboBox cmbStyle = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };

        public CardPrintSettingsForm(PrinterSettings printerSettings, PhotoIdCardPrinter.PrintStyle printStyle)
        {
            this.printerSettings = printerSettings;
            Text = TS.Translate("Print Cards");
            StartPosition = FormStartPosition.CenterParent;
            Width = 360;
            Height = 170;
            cmbPrinter.Items.AddRange(PrinterSettings.InstalledPrinters.Cast<object>().ToArray());
            cmbPrinter.SelectedItem = printerSettings.PrinterName;
            cmbStyle.Items.AddRange(Enum.GetValues(typeof(PhotoIdCardPrinter.PrintStyle)).Cast<object>().ToArray());
            cmbStyle.SelectedItem = printStyle;
            var btnOk = new Button { Text = TS.Translate("Print"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            Controls.Add(cmbStyle);
            Controls.Add(new Label { Text = TS.Translate("Print order"), Dock = DockStyle.Top });
            Controls.Add(cmbPrinter);
            Controls.Add(new Label { Text = TS.Translate("Printer"), Dock = DockStyle.Top });
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public PhotoIdCardPrinter.PrintStyle SelectedPrintStyle
        {
            get { return cmbStyle.SelectedItem is PhotoIdCardPrinter.PrintStyle style ? style : PhotoIdCardPrinter.PrintStyle.FrontOnly; }
        }

        /// <summary>The chosen printer goes into the settings the dialog was given.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && cmbPrinter.SelectedItem is string printer)
                printerSettings.PrinterName = printer;
            base.OnFormClosing(e);
        }
    }
}
