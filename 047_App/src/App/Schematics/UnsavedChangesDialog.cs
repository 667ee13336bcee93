using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Asks what to do with unsaved changes: save them, discard them, or stay (cancel).
    /// </summary>
    public class UnsavedChangesDialog : XtraForm
    {
        public UnsavedChangesDialog()
        {
            Text = TS.Translate("Unsaved Changes");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 110);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(CreateButton(TS.Translate("Cancel"), SaveChoice.Cancel));
            buttons.Controls.Add(CreateButton(TS.Translate("Discard"), SaveChoice.Discard));
            buttons.Controls.Add(CreateButton(TS.Translate("Save"), SaveChoice.Save));
            Controls.Add(new LabelControl { Text = TS.Translate("There are unsaved changes. Do you want to save them?"), Dock = DockStyle.Fill, Padding = new Padding(8) });
            Controls.Add(buttons);
        }

        /// <summary>The choice made; Cancel when the dialog was closed without one.</summary>
        public SaveChoice Result { get; private set; } = SaveChoice.Cancel;

        private SimpleButton CreateButton(string text, SaveChoice choice)
        {
            var button = new SimpleButton { Text = text };
            button.Click += (s, e) =>
            {
                Result = choice;
                DialogResult = DialogResult.OK;
            };
            return button;
        }
    }
}
