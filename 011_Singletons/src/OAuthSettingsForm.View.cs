/*
 * Drives a dialog's view: it switches its layout among a form view, a busy view and a settings
 * editor, builds client settings from the editors, and paints a panel as a dark translucent
 * rounded box with centered white text. Escape and Cancel go through one handler, which first
 * rolls a committed provider list back to the editor and only closes the dialog when nothing is
 * committed. Closing is refused while the form is busy. Provider and preset combo box changes
 * trigger provider reloads.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.SharedTypes.ServerInformation;

namespace Singletons
{
    public partial class OAuthSettingsForm : XtraForm
    {
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Returning true marks Escape as handled, so the base class never also processes
                // the key.
                HandleCancel();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void HandleCancel()
        {
            // A committed state takes two Escapes to leave: the first cancels the provider list
            // and clears both flags, and the second closes with DialogResult.Cancel.
            if (isCommitted)
            {
                isCommitted = false;
                isConfirmed = false;
                providerList.Cancel();
                ShowEditor();
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void ShowProgress()
        {
            formItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            settingsGroup2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            busyItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            saveButton.Enabled = false;
        }

        private void ShowEditor()
        {
            busyItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // The form item stays hidden here as well, so only the settings group is visible.
            formItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            settingsGroup2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            saveButton.Enabled = true;
        }

        private void ResetView()
        {
            // Zeroing the progress before showing the form item keeps an old value from appearing
            // on the next busy phase.
            progressControl.UpdateProgress(0, 0);
            busyItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            settingsGroup2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            formItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            saveButton.Enabled = false;
        }

        private void ReloadView()
        {
            ResetView();
        }

        private void OnFormShown(object sender, EventArgs e)
        {
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Refusing to close while busy means closingGuard is disposed only on a close that
            // goes through.
            if (isBusy) e.Cancel = true;
            else closingGuard.Dispose();
        }
        
        private void OnPaintPanel(object sender, PaintEventArgs e)
        {
            // With radius 20 the corner arcs use 40x40 squares, and alpha 180 of 255 makes the
            // black fill about 71% opaque over the Control-colored background.
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = CreateRoundedPath(e.ClipRectangle, 20);
            e.Graphics.FillRectangle(SystemBrushes.Control, e.ClipRectangle);
            SolidBrush brush = new SolidBrush(Color.FromArgb(180, Color.Black));
            using (Pen pen = new Pen(brush)) e.Graphics.DrawPath(pen, graphicsPath);
            e.Graphics.FillPath(brush, graphicsPath);

            // The panel's own Text is drawn centered in white over the filled shape.
            PanelControl pnl = (sender as PanelControl);
            Graphics graphics = e.Graphics;
            string s = pnl.Text;
            System.Drawing.Font font = new System.Drawing.Font(FontFamily.GenericSansSerif, 9f);
            Brush brush2 = Brushes.White;
            RectangleF layoutRectangle = new RectangleF(e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width, e.ClipRectangle.Height);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            graphics.DrawString(s, font, brush2, layoutRectangle, format);
            format.Dispose();
            font.Dispose();
            brush.Dispose();
            graphicsPath.Dispose();
        }

        /// <summary>
        /// Builds the outline clockwise from the top-left corner. For bounds (0,0,100,60) and
        /// radius 20, the arc squares sit at (0,0), (60,0), (60,20) and (0,20), and CloseFigure
        /// joins the straight edges.
        /// </summary>
        private static System.Drawing.Drawing2D.GraphicsPath CreateRoundedPath(System.Drawing.Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            System.Drawing.Size size = new System.Drawing.Size(diameter, diameter);
            System.Drawing.Rectangle arc = new System.Drawing.Rectangle(bounds.Location, size);
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // A zero radius would give zero-size arcs, so a plain rectangle is returned instead.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }
            path.AddArc(arc, 180, 90);
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);
            path.CloseFigure();
            return path;
        }

        private ClientSettings BuildSettings()
        {
            var userName = clientIdEdit.Text;
            var password = clientSecretEdit.Text;
            var serverAddress = ProviderId;
            // Convert.ToInt32 throws FormatException on non-numeric text, so no settings are built
            // in that case.
            var serverPort = Convert.ToInt32(emailEdit.Text);
            var useSSO = providerComboBox.SelectedIndex == 1;
            // The as cast yields null when EditValue is not an OAuthProviderInformation, and the
            // provider id then falls back to Guid.Empty.
            var oauthInfo = providerComboBox.EditValue as OAuthProviderInformation;

            return new ClientSettings
            {
                UserName = userName,
                Password = password,
                Host = serverAddress,
                Port = serverPort,
                UseOAuth = useSSO,
                OAuth = oauthInfo,
                OAuthProviderId = oauthInfo != null ? oauthInfo.ID : Guid.Empty
            };
        }

        private void OnProviderIndexChanged(object sender, EventArgs e)
        {
            // Reloads only while no preset is selected (index -1).
            if (presetComboBox.SelectedIndex < 0)
            {
                ReloadProviders();
            }
        }

        private void OnProviderItemChanged(object sender, EventArgs e)
        {
            // The client id and secret editors accept input only for the first entry. Saving is
            // allowed whenever any entry is selected.
            clientSecretEdit.Enabled = providerComboBox.SelectedIndex == 0;
            clientIdEdit.Enabled = providerComboBox.SelectedIndex == 0;
            saveButton.Enabled = providerComboBox.SelectedItem != null;
        }

        private void OnReloadRequested(object sender, EventArgs e)
        {
            ReloadProviders();
        }

        private void OnProviderSelected(object sender, EventArgs e)
        {
            // Selecting a preset reloads only once providerList exists, which guards against calls
            // before it is set.
            if (providerList != null && presetComboBox.SelectedIndex >= 0)
            {
                ReloadProviders();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
