using System;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace Singletons
{
    /// <summary>
    /// The handlers InitializeComponent wires and the two callbacks the constructor hands to the
    /// login client.
    /// </summary>
    public partial class OAuthSettingsForm
    {
        // The login client asks from its own task, so the box is shown on the UI thread.
        private DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons)
        {
            return (DialogResult)Invoke(new Func<DialogResult>(() => XtraMessageBox.Show(this, text, caption, buttons)));
        }

        private void HandleConnectProgress(object sender, ProgressEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => HandleConnectProgress(sender, e)));
                return;
            }

            progressPanel.Text = e.Text;
            progressPanel.Invalidate();
            switch (e.Status)
            {
                case ProgressEventArgs.ProgressStatus.CompletedOK:
                    isConfirmed = true;
                    SaveAndClose();
                    break;
                case ProgressEventArgs.ProgressStatus.CompletedFail:
                    isCommitted = false;
                    ShowEditor();
                    break;
            }
        }

        private void SaveAndClose()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            isCommitted = true;
            ShowProgress();
            providerList.Login(BuildSettings());
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            HandleCancel();
        }

        private void OnEscapeKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                HandleCancel();
            }
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            if (suppressLanguageChange)
            {
                return;
            }

            TS.SetDefaultTranslationLanguage((CultureInfo)languageComboBox.EditValue, true);
        }

        private void OnEmailEnter(object sender, EventArgs e)
        {
            ((TextEdit)sender).SelectAll();
        }

        private void OnHotkeyPressed(object sender, EventArgs e)
        {
        }
    }
}
