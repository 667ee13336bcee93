/*
 * Fills the provider combo box with the OAuth providers the server reports for the entered value,
 * retrying while the database is unavailable. On success it adds the reported providers, selects a
 * default if nothing is chosen and hides the provider row. On any other failure it logs, adds a
 * placeholder entry, shows the reload text and reveals the settings group.
 */
namespace Singletons
{

    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraLayout.Utils;
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.Logging;

    /// <summary>
    /// Lets the user pick the OAuth provider offered by the server.
    /// </summary>
    public partial class OAuthSettingsForm : DevExpress.XtraEditors.XtraForm
    {
        #region Private Methods

        /// <summary>
        /// Loads the OAuth providers offered by the server for the entered e-mail address.
        /// </summary>
        private async Task LoadProvidersAsync(CancellationToken cancellationToken)
        {
            // The counter runs from 4 down to 0, so there are up to five attempts. The catch
            // filter lets only attempts with retryCount above 0 retry, so a failure on the last
            // attempt goes to the general catch and the failure path.
            for (int retryCount = 4; retryCount >= 0; retryCount--)
            {
                try
                {
                    var serverInformation = await this.providerList.GetServerInformationAsync(this.ProviderId, Convert.ToInt32(this.emailEdit.Text.Trim()), cancellationToken);

                    // Returns without touching the form if the operation was cancelled during the
                    // call.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    this.RemoveUnmatchedProviders();

                    foreach (var provider in serverInformation.OAuthProviders)
                    {
                        var providerId = provider.ID;
                        var currentProviderId = this.currentProvider?.ID;
                        // Adds every reported provider except one whose ID matches the current
                        // provider. When there is no current provider, all of them are added.
                        if (!currentProviderId.HasValue || providerId != currentProviderId.Value)
                        {
                            this.providerComboBox.Properties.Items.Add(new ImageComboBoxItem(provider.Label, provider));
                        }
                    }

                    var providerComboBox = this.providerComboBox;
                    // A default is set only when nothing is selected, so an existing choice is
                    // kept. With no reported providers, it falls back to ProviderImageItem.None.
                    if (providerComboBox.EditValue == null)
                    {
                        providerComboBox.EditValue = serverInformation.OAuthProviders.FirstOrDefault() ?? (object)ProviderImageItem.None;
                    }

                    this.providerItem.Visibility = LayoutVisibility.Never;

                    return;
                }
                catch (DatabaseUnavailableException) when (retryCount > 0)
                {
                    // Leaving this block starts the next attempt immediately, with no delay.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, ResourceStrings.ReadString(20703), this.ProviderId);
                    break;
                }
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Reached only through the break after logging. The placeholder item carries a null
            // value.
            this.RemoveUnmatchedProviders();
            this.providerComboBox.Properties.Items.Add(new ImageComboBoxItem(InstanceHolder014.Invoke(ResourceStrings.ReadString(20794)), null));
            this.reloadTextItem.Text = string.Format(ResourceStrings.ReadString(20843), this.ProviderId);
            this.settingsGroup.Visibility = LayoutVisibility.Always;
            this.providerItem.Visibility = LayoutVisibility.Never;
        }
        #endregion

        private enum ProviderImageItem : int
        {
            None = 0,

            Default = 1,
        }
    }
}
