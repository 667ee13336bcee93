/*
 * Loads OAuth provider settings from the current user's registry key into the form's editors,
 * rebuilds the provider combo box, and applies incoming client settings. LoadSettings reads values
 * through the two registry helpers, and UpdateState copies connection fields into the editors,
 * then resets or reloads the view according to the mode. A change of client id either saves and
 * closes, when isConfirmed is set, or calls ReloadProviders. That cancels the previous load's
 * token, trims the combo box and starts LoadProvidersAsync with a new token. The Show/Hide
 * handlers stop or start a closingGuard service for a layout item, and ApplyItemAction updates
 * that item's button from status events on the UI thread.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using static IXLAVO.Integriti.SharedTypes.ServerInformation;
using IXLAVO.Util;
using Microsoft.Win32;

namespace Singletons
{
    public partial class OAuthSettingsForm : DevExpress.XtraEditors.XtraForm
    {
        void LoadSettings()
        {
            // The value is named and defaulted by the same number. Whatever it holds, or 44000
            // when the key or value is absent, is shown as text.
            this.emailEdit.Text = ReadRegistryValue(Registry.CurrentUser, RegistryKeys.ClientSettingsPath, @"44000", 44000).ToString();
            object providerValue = null;
            // Only a non-blank string value takes this branch. A missing value, a non-string value
            // or a blank string falls through to the EnableOauth fallback.
            if (TryReadRegistryValue(Registry.CurrentUser, RegistryKeys.ClientSettingsPath, "OAuth", ref providerValue)
                && providerValue is string providerInfo && !string.IsNullOrWhiteSpace(providerInfo))
            {
                string[] strings;
                // The string must split into exactly five parts with a Guid first. For example,
                // "<guid>;a;b;c;True" gives a true flag, and any last part other than exactly
                // "True" gives false. With any other part count nothing is selected, and the
                // fallback does not run either.
                if ((strings = providerInfo.Split(';')).Length == 5 && Guid.TryParse(strings[0], out var id))
                {
                    currentProvider = new OAuthProviderInformation(id, strings[1], strings[2], strings[3],
                        strings[4] == bool.TrueString);
                    // The provider is added as an item first so that setting EditValue can find
                    // and select it.
                    this.providerComboBox.Properties.Items.Add(new ImageComboBoxItem(currentProvider.Label, currentProvider));
                    this.providerComboBox.EditValue = currentProvider;
                }
            }
            else
            {
                // Defaults to true when absent, giving index 0. A stored false selects index 1.
                bool enabled = Convert.ToBoolean(ReadRegistryValue(Registry.CurrentUser, RegistryKeys.ClientSettingsPath, ".EnableOauth", true));
                this.providerComboBox.SelectedIndex = !enabled ? 1 : 0;
            }

            object historyValue = null;
            if (TryReadRegistryValue(Registry.CurrentUser, RegistryKeys.ClientSettingsPath, "OAuthProviderHistory", ref historyValue))
            {
                // The value is cast, so it must be stored as a string. Every ';'-separated part,
                // including empty ones, becomes its own preset entry.
                foreach (var item in ((string)historyValue).Split(';').Select(x => x))
                    this.presetComboBox.Properties.Items.Add(item);
                if(this.presetComboBox.Properties.Items.Count > 0 )
                    this.presetComboBox.SelectedIndex = 0;
            }

            if (string.IsNullOrWhiteSpace(ProviderId))
            {
                this.presetComboBox.Properties.Items.Add(@"<none>");
                ProviderId =
                    ReadRegistryValue(Registry.CurrentUser, RegistryKeys.ClientSettingsPath, "OAuthProviderName",
                        @"<none>") as string;
            }
        }

        /// <summary>
        /// Returns defaultValue when either the subkey or the value is missing. The key is disposed
        /// after the read.
        /// </summary>
        static object ReadRegistryValue(RegistryKey root, string subKeyName, string valueName, object defaultValue)
        {
            using (var key = root.OpenSubKey(subKeyName))
                return key == null ? defaultValue : key.GetValue(valueName, defaultValue);
        }

        /// <summary>
        /// Returns false and leaves value unchanged when the subkey or the value is missing.
        /// </summary>
        static bool TryReadRegistryValue(RegistryKey root, string subKeyName, string valueName, ref object value)
        {
            using (var key = root.OpenSubKey(subKeyName))
            {
                var result = key?.GetValue(valueName);
                if (result == null)
                    return false;
                value = result;
                return true;
            }
        }

        /// <summary>
        /// Focus goes to the client id editor if it is enabled, otherwise to the save button. A
        /// confirmed form then saves and skips the reload.
        /// </summary>
        void OnClientIdEditChanged(object sender, EventArgs e)
        {
            if (this.clientIdEdit.Enabled)
            {
                this.clientIdEdit.Focus();
            }
            else
            {
                this.saveButton.Focus();
            }

            if (isConfirmed)
            {
                SaveAndClose();
                return;
            }

            ReloadProviders();
        }

        void ReloadProviders()
        {
            // Cancelling the previous source signals any LoadProvidersAsync still running for an
            // earlier change. The fresh source belongs to this load.
            cancellationSource?.Cancel();
            cancellationSource = new CancellationTokenSource();

            this.providerItem.Visibility = LayoutVisibility.Always;
            this.settingsGroup.Visibility = LayoutVisibility.Never;

            RemoveUnmatchedProviders();
            // The prompt item has a null value and is appended after trimming. It is selected only
            // when nothing else is selected.
            var itemUseFederatedLogin = new ImageComboBoxItem(IXLAVO.Util.TS.Translate("Use Federated Login Provider?"), null);
            this.providerComboBox.Properties.Items.Add(itemUseFederatedLogin);
            if(this.providerComboBox.SelectedItem == null)
                this.providerComboBox.SelectedItem = itemUseFederatedLogin;

            LoadProvidersAsync(cancellationSource.Token);
        }

        void RemoveUnmatchedProviders()
        {
            // Walks from the end so that RemoveAt never shifts indices still to be visited. It
            // stops at the last item whose value is the non-null current provider or a
            // ProviderImageItem. For example, with [A, X, Y] where A is a ProviderImageItem, Y and
            // X are removed.
            for (int i = this.providerComboBox.Properties.Items.Count - 1; i >= 0; i--)
            {
                if (this.providerComboBox.Properties.Items[i].Value == currentProvider && currentProvider != null || this.providerComboBox.Properties.Items[i].Value is ProviderImageItem)
                    break;
                this.providerComboBox.Properties.Items.RemoveAt(i);
            }
        }

        public void UpdateState(ClientSettings settings)
        {
            // For non-Primary modes, the host replaces ProviderId only when it is not blank. The
            // port is shown only when it is non-negative, so a port of -1 keeps the current text.
            if (settings.Mode != ClientSettings.ConnectionMode.Primary)
            {
                this.clientIdEdit.Text = settings.UserName;
                this.clientSecretEdit.Text = settings.Password;
                if (!string.IsNullOrWhiteSpace(settings.Host))
                {
                    ProviderId = settings.Host;
                }

                if (settings.Port >= 0)
                {
                    this.emailEdit.Text = settings.Port.ToString();
                }
            }

            // UseOAuth maps to ProviderImageItem value 1, otherwise 0.
            this.providerComboBox.EditValue = (ProviderImageItem)(settings.UseOAuth ? 1 : 0);
            switch (settings.Mode)
            {
                case ClientSettings.ConnectionMode.Secondary:
                    ResetView();
                    break;
                case ClientSettings.ConnectionMode.Primary:
                    ReloadView();
                    break;
            }

            // Any mode other than the enum's default marks the form committed and passes the
            // settings to providerList.Login.
            if (settings.Mode != default(ClientSettings.ConnectionMode))
            {
                this.isCommitted = true;
                this.providerList.Login(settings);
            }
        }

        /// <summary>
        /// Each Show handler stops the closingGuard service for its layout item, and the matching
        /// Hide handler starts it again.
        /// </summary>
        private void ShowClientIdItem(object sender, ItemClickEventArgs e)
        {
            this.closingGuard.StopService(this.clientIdItem);
        }

        private void HideClientIdItem(object sender, ItemClickEventArgs e)
        {
            this.closingGuard.StartService(this.clientIdItem);
        }

        private void ShowClientSecretItem(object sender, ItemClickEventArgs e)
        {
            this.closingGuard.StopService(this.clientSecretItem);
        }

        private void HideClientSecretItem(object sender, ItemClickEventArgs e)
        {
            this.closingGuard.StartService(this.clientSecretItem);
        }

        private void ShowRedirectUriItem(object sender, ItemClickEventArgs e)
        {
            this.closingGuard.StopService(this.redirectUriItem);
        }

        private void HideRedirectUriItem(object sender, ItemClickEventArgs e)
        {
            this.closingGuard.StartService(this.redirectUriItem);
        }

        private void ShowScopeItem(object sender, ItemClickEventArgs e)
        {
            this.closingGuard.StopService(this.scopeItem);
        }

        private void HideScopeItem(object sender, ItemClickEventArgs e)
        {
            this.closingGuard.StartService(this.scopeItem);
        }

        private void ApplyItemAction(object sender, ServiceStatusEventArgs e)
        {
            // Status events may arrive on another thread, so the call re-posts itself to the UI
            // thread and returns.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                    this.ApplyItemAction(sender, e)));
                return;
            }

            try
            {
                // Only acts when the event's Tag is a layout item that hosts a SimpleButton.
                if ((e.Tag is LayoutControlItem item)  && item.Control is SimpleButton clearSsoButton)
                {
                    // The regex replaces whitespace plus the span from the first '(' to the last
                    // ')' with the status description. For example, "Sync (Stopped)" with
                    // description "Running" becomes "SyncRunning". A name without parentheses is
                    // left unchanged.
                    clearSsoButton.Text = Regex.Replace(e.ServiceName, @"\s*\(.*\)", EnumDescriptionTypeConverter.GetEnumDescription(e.ServiceStatus));
                    // A default status hides the item. Any other status copies the text to the
                    // item caption, sets the status image and shows the item.
                    if(e.ServiceStatus == default)
                        item.Visibility = LayoutVisibility.Never;
                    else
                    {
                        clearSsoButton.Text = Regex.Replace(e.ServiceName, @"\s*\(.*\)", EnumDescriptionTypeConverter.GetEnumDescription(e.ServiceStatus));
                        item.Text = clearSsoButton.Text;
                        clearSsoButton.ImageOptions.SvgImage = e.StatusImage;
                        item.Visibility = LayoutVisibility.Always;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
