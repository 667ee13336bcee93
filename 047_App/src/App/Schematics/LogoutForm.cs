using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Tells the operator that the server has logged this client out (a ClientControlLogoutCommand)
    /// and counts down to the command's deadline. It closes with DialogResult.Yes when the operator
    /// logs out at once or the deadline passes, which the main window takes as a logout and restart;
    /// a logout that is not forced may be put off, which closes it with DialogResult.Cancel.
    /// (023's LoginForm.HandleLogout and 054's LogoutForm.HandleLogoutCommand.)
    /// </summary>
    public class LogoutForm : XtraForm
    {
        private readonly Label lblMessage = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private readonly Button btnLogOut = new Button { Text = TS.Translate("Log Out Now"), DialogResult = DialogResult.Yes, Dock = DockStyle.Right };
        private readonly Button btnLater = new Button { Text = TS.Translate("Later"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
        private readonly Timer countdown = new Timer { Interval = 1000 };
        private DateTimeOffset deadline;

        public LogoutForm()
        {
            Text = TS.Translate("Logout Requested");
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Width = 360;
            Height = 150;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnLater);
            buttons.Controls.Add(btnLogOut);
            Controls.Add(lblMessage);
            Controls.Add(buttons);
            AcceptButton = btnLogOut;
            countdown.Tick += (sender, e) => UpdateCountdown();
            FormClosed += (sender, e) => countdown.Stop();
        }

        /// <summary>The time left before the logout; zero once the deadline has passed.</summary>
        public TimeSpan Remaining
        {
            get
            {
                TimeSpan left = deadline - DateTimeOffset.UtcNow;
                return left > TimeSpan.Zero ? left : TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Shows the countdown to the command's deadline; a forced logout cannot be put off.
        /// </summary>
        public void HandleLogoutCommand(ClientControlLogoutCommand command)
        {
            deadline = command.LogoutActionDeadline;
            btnLater.Visible = !command.ForceLogout;
            if (!Visible)
                Show();
            countdown.Start();
            UpdateCountdown();
        }

        private void UpdateCountdown()
        {
            TimeSpan left = Remaining;
            if (left == TimeSpan.Zero)
            {
                countdown.Stop();
                DialogResult = DialogResult.Yes;
                Close();
                return;
            }
            lblMessage.Text = TS.TranslateFS("You will be logged out of Integriti in {0} seconds.", (int)Math.Ceiling(left.TotalSeconds));
        }
    }
}
