/*
 * A DevExpress dialog for OAuth settings whose parameterless constructor does all the setup in a
 * fixed order: it fills the provider and language combo boxes, loads the saved settings, and sets
 * the title with the application version. Outside the designer it then registers the client ID,
 * secret, redirect URI and scope layout items with a SvgImageCache, sending its StateChanged
 * events to ApplyItemAction. The second constructor runs all of that first. It then hooks an
 * AutoUpdateClient, sending its message-box prompts to ShowMessage and its progress to
 * HandleConnectProgress, and disables the connect button while busy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.Client.Properties;
using IXLAVO.Integriti.Common;
using static IXLAVO.Integriti.SharedTypes.ServerInformation;
using IXLAVO.UI;
using IXLAVO.Util;

namespace Singletons
{
    public partial class OAuthSettingsForm : DevExpress.XtraEditors.XtraForm
    {
        OAuthProviderInformation currentProvider;

        private bool isCommitted;
        private bool isConfirmed;
        private AutoUpdateClient providerList;
        /// <summary>
        /// Set only by the second constructor; the connect button is enabled exactly when this is
        /// false.
        /// </summary>
        private bool isBusy;
        /// <summary>
        /// True for the whole parameterless constructor, from before InitializeComponent until
        /// every combo box is filled and the settings are loaded.
        /// </summary>
        private bool suppressLanguageChange;
        /// <summary>
        /// Created only after LoadSettings has run, and started only at run time, never in the
        /// designer.
        /// </summary>
        private SvgImageCache closingGuard;
        private CancellationTokenSource cancellationSource;

        private IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraEditors.TextEdit clientIdEdit;
        private DevExpress.XtraEditors.TextEdit clientSecretEdit;
        private DevExpress.XtraEditors.SimpleButton saveButton;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.SimpleButton connectButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.DropDownButton dropDownButton1;
        private DevExpress.XtraLayout.LayoutControlItem clientIdItem;
        private DevExpress.XtraEditors.DropDownButton dropDownButton2;
        private DevExpress.XtraEditors.DropDownButton dropDownButton3;
        private DevExpress.XtraEditors.DropDownButton dropDownButton4;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem clientSecretItem;
        private DevExpress.XtraLayout.LayoutControlItem redirectUriItem;
        private DevExpress.XtraLayout.LayoutControlItem scopeItem;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraEditors.ComboBoxEdit presetComboBox;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.TextEdit emailEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraEditors.ImageComboBoxEdit languageComboBox;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlGroup settingsGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraBars.PopupMenu popupMenu2;
        private DevExpress.XtraBars.PopupMenu popupMenu3;
        private DevExpress.XtraBars.PopupMenu popupMenu4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private IXLAVO.UI.ctlProgress progressControl;
        private DevExpress.XtraLayout.LayoutControlItem formItem;
        private DevExpress.XtraEditors.PanelControl progressPanel;
        private DevExpress.XtraLayout.LayoutControlItem busyItem;
        private DevExpress.XtraLayout.LayoutControlItem providerItem;
        private DevExpress.XtraWaitForm.ProgressPanel waitPanel;
        private DevExpress.XtraEditors.ImageComboBoxEdit providerComboBox;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem2;
        private DevExpress.XtraEditors.HyperlinkLabelControl hyperlinkLabel;
        private DevExpress.XtraLayout.LayoutControlGroup settingsGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;

        public OAuthSettingsForm()
        {
            // Raised before InitializeComponent so it already covers any change the designer code
            // makes to the controls.
            suppressLanguageChange = true;
            InitializeComponent();
            // Gives the form the same icon as the running executable file.
            IconOptions.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            ShowEditor();
            // Only these two fixed entries are added here, with no image on either, and their
            // captions are translated when the form is built.
            providerComboBox.Properties.Items.Add(new ImageComboBoxItem(IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(6098)), ProviderImageItem.None));
            providerComboBox.Properties.Items.Add(new ImageComboBoxItem(IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(6141)), ProviderImageItem.Default));
            // The chained assignment gives all five buttons the default border style in one
            // statement.
            simpleButton1.ButtonStyle = dropDownButton1.ButtonStyle = dropDownButton4.ButtonStyle = dropDownButton3.ButtonStyle = dropDownButton2.ButtonStyle = BorderStyles.Default;
            // Languages are loaded before the settings, so the language list already exists when
            // LoadSettings runs.
            LoadLanguages();
            LoadSettings();
            // The title is the translated caption followed by a format string, with the
            // application version as its only argument.
            Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(6059)) + string.Format(ResourceStrings.ReadString(6182), new object[] { IXLAVO.Util.Misc.GetApplicationVersionString() });
            closingGuard = new SvgImageCache();
            // In the designer the four credential items are hidden and never registered, so
            // nothing is started there.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                clientIdItem.Visibility = clientSecretItem.Visibility = redirectUriItem.Visibility = scopeItem.Visibility = LayoutVisibility.Never;
            }
            else
            {
                // All four registrations share the same first string and differ in the second
                // string, the resource and the layout item.
                closingGuard.Register(ResourceStrings.ReadString(6197), ResourceStrings.ReadString(6200), Resources.ClientId, clientIdItem);
                closingGuard.Register(ResourceStrings.ReadString(6197), ResourceStrings.ReadString(6253), Resources.ClientSecret, clientSecretItem);
                closingGuard.Register(ResourceStrings.ReadString(6197), ResourceStrings.ReadString(6304), Resources.RedirectUri, redirectUriItem);
                closingGuard.Register(ResourceStrings.ReadString(6197), ResourceStrings.ReadString(6361), Resources.Scope, scopeItem);
                // The handler is attached before StartAll, so any state change raised while
                // starting still reaches ApplyItemAction.
                closingGuard.StateChanged += new EventHandler<ServiceStatusEventArgs>(ApplyItemAction);
                closingGuard.StartAll();
            }
            // Cleared only at the very end, after the registrations have started.
            suppressLanguageChange = false;
        }

        /// <summary>
        /// Chaining to this() means every control and setting is ready before the client is wired
        /// in.
        /// </summary>
        public OAuthSettingsForm(AutoUpdateClient client, bool busy) : this()
        {
            providerList = client;
            // The client is used at once with no null check, so passing null throws a
            // NullReferenceException here.
            providerList.SetMessageBoxPrompt(new Func<string, string, MessageBoxButtons, DialogResult>(ShowMessage));
            providerList.ProgressChanged += new EventHandler<ProgressEventArgs>(HandleConnectProgress);
            isBusy = busy;
            // A form opened while busy starts with connecting disabled.
            connectButton.Enabled = !isBusy;
        }

        private string ProviderId
        {
            get
            {
                // The "as" cast returns null both when nothing is selected and when the edit value
                // is not a string.
                return presetComboBox.EditValue as string;
            }
            set
            {
                presetComboBox.EditValue = value;
            }
        }

        /// <summary>
        /// The list is ordered as follows: current UI culture first, then the fallback culture if
        /// it differs, then each supported translation that is neither of those two. For example,
        /// if the current culture is A, the fallback is B and the supported translations are A, B
        /// and C, the list is A, B, C, with no repeats.
        /// </summary>
        private void LoadLanguages()
        {
            // Batches the additions into a single update, which EndUpdate closes at the end.
            languageComboBox.Properties.Items.BeginUpdate();
            CultureInfo fallbackCulture;
            // The current UI culture becomes the fallback when its name starts with the resource
            // string, ignoring case.
            if (CultureInfo.CurrentUICulture.Name.StartsWith(ResourceStrings.ReadString(1793), StringComparison.InvariantCultureIgnoreCase))
            {
                fallbackCulture = CultureInfo.CurrentUICulture;
            }
            else if (CultureInfo.CurrentUICulture.Name.StartsWith(ResourceStrings.ReadString(1793), StringComparison.InvariantCultureIgnoreCase))
            {
                fallbackCulture = CultureInfo.CurrentUICulture;
            }
            else
            {
                // For any other culture, the fallback is the culture named by a second resource
                // string.
                fallbackCulture = CultureInfo.GetCultureInfo(ResourceStrings.ReadString(1798));
            }
            // An image index of -1 gives the item no image; the item's value is the CultureInfo
            // itself.
            languageComboBox.Properties.Items.Add(new ImageComboBoxItem(CultureInfo.CurrentUICulture.DisplayName, CultureInfo.CurrentUICulture, -1));
            if (!fallbackCulture.Equals(CultureInfo.CurrentUICulture))
            {
                languageComboBox.Properties.Items.Add(new ImageComboBoxItem(fallbackCulture.DisplayName, fallbackCulture, -1));
            }
            foreach (CultureInfo cultureInfo in IXLAVO.Util.TS.SupportedTranslations)
            {
                // Skipping both cultures that were already added keeps each culture in the list
                // only once.
                if (!cultureInfo.Equals(fallbackCulture) && !cultureInfo.Equals(CultureInfo.CurrentUICulture))
                {
                    languageComboBox.Properties.Items.Add(new ImageComboBoxItem(cultureInfo.DisplayName, cultureInfo, -1));
                }
            }
            // Index 0 is always the current UI culture, because it is added first in every case.
            languageComboBox.SelectedIndex = 0;
            languageComboBox.Properties.Items.EndUpdate();
        }
    }
}
