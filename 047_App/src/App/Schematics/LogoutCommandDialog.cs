using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Asks how long the chosen clients get before they are logged out.
    /// </summary>
    public class LogoutCommandDialog : XtraForm
    {
        private readonly NumericUpDown numMinutes = new NumericUpDown { Minimum = 0, Maximum = 1440, Value = 0, Dock = DockStyle.Top };

        public LogoutCommandDialog()
        {
            Text = TS.Translate("Logout Clients");
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 140;
            var label = new Label { Text = TS.Translate("Minutes before logout"), Dock = DockStyle.Top };
            var btnOk = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            Controls.Add(numMinutes);
            Controls.Add(label);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The logout command for the given clients, or null when cancelled.
        /// </summary>
        public static ClientControlLogoutCommand ShowLogoutDialog(List<Guid> clientIds)
        {
            using (var dialog = new LogoutCommandDialog())
            {
                if (dialog.ShowDialog(ClientMetadataHolder.Instance?.MainForm) != DialogResult.OK)
                    return null;
                return new ClientControlLogoutCommand
                {
                    ToClientIds = clientIds,
                    LogoutActionDeadline = DateTimeOffset.Now.AddMinutes((double)dialog.numMinutes.Value)
                };
            }
        }
    }
}
