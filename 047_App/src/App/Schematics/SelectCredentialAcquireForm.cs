/*
 * Presents a modal dialog in which a credential is captured or chosen for one user, using a tabbed
 * layout with built-in tabs for review, console reader, enrolment station and cloud credentials,
 * plus tabs added at load time for each licensed integration plugin. The constructor wires each
 * built-in control's selection event. Load then adds the plugin tabs, hides the cloud tab unless
 * an enabled cloud credential service exists, restores the last tab from the registry, and
 * initialises plugin tab content lazily. The pane's Tag holds its plugin, and the hosted control's
 * Tag becomes true once initialised. Every acquisition path ends in the list overload of
 * OnCardAcquired, which stores the result, sets DialogResult to OK and closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.ORM;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.Drawing;
using Microsoft.Win32;
using System.Text;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Logging;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace App.Schematics
{
    /// <summary>
    /// A dialog box to aqire a credential from the reader
    /// </summary>
    public class SelectCredentialAcquireForm : XtraForm
    {
        /// <summary>
        /// Registry value name under which the name of the last selected tab page is stored.
        /// </summary>
        private const string SELECTED_TAB_PAGE_NAME_REG_SUBKEY = "SavedCredentialAcquirePage";

        /// <summary>
        /// User passed to every built-in acquisition control as AssociatedUser, and to the plugin
        /// acquire controls and editors.
        /// </summary>
        private User _user;
        /// <summary>
        /// Assigned inside the form only by the list overload of OnCardAcquired, so it keeps its
        /// prior value if the form closes without any acquisition path firing.
        /// </summary>
        private IEnumerable<CredentialBase> _selectedCredentials;
        /// <summary>
        /// This field and the message and heading fields below are assigned inside the form only
        /// from ExternalControl_CredentialsSaved; other acquisition paths leave them unchanged.
        /// </summary>
        private bool _shouldSaveUser;
        private string _message;
        private string _heading;

        private System.ComponentModel.IContainer components;
        private CredentialAcquireControl ctlReviewAcquire;
        private ConsoleReaderAcquireControl ctlConsoleReaderAcquire1;
        private SiferStationAcquireControl ctlSiferStationAcquire1;
        private CloudCredentialAcquireControl ctlCloudCredentialAcquire1;
        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private TabbedControlGroup tabbedControlGroup1;
        private LayoutControlGroup CloudCredentialAcquire;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlGroup ReviewAcquire;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlGroup WiegandConsoleReaderAcquire;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlGroup SiferEnrolmentStationAcquire;
        private LayoutControlItem layoutControlItem1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="user"></param>
        public SelectCredentialAcquireForm(User user)
        {
            // Must run first because both initialisers below dereference the controls the designer
            // code creates.
            InitializeComponent();
            _user = user;

            InitialiseComponents();
            InitialiseAcquisionControls();
        }

        /// <summary>
        /// Gets or sets the selected credentials
        /// </summary>
        public IEnumerable<CredentialBase> SelectedCredentials
        {
            get { return _selectedCredentials; }
            set { _selectedCredentials = value; }
        }

        /// <summary>
        /// Whether the associated user should be saved
        /// </summary>
        public bool ShouldSaveUser
        {
            get { return _shouldSaveUser; }
            set { _shouldSaveUser = value; }
        }

        /// <summary>
        /// The Message to return to the calling window
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// The Heading to return to the calling window
        /// </summary>
        public string Heading
        {
            get { return _heading; }
            set { _heading = value; }
        }

        /// <summary>
        /// Initialises the components
        /// </summary>
        private void InitialiseComponents()
        {
            // Sets up the review control to list card information, with translated instruction and
            // help labels.
            ctlReviewAcquire.ReviewType = ReviewBase.ReviewTypes.CardInfo;
            ctlReviewAcquire.ToDoLabel = TS.Translate("\"Double Click\" on your Card to choose it");
            ctlReviewAcquire.HelpLabel = TS.Translate("Present the new Card / Access Token at any system reader");
            ctlReviewAcquire.Text = TS.Translate("Card Acquire");
        }

        /// <summary>
        /// Initialises acquisition controls
        /// </summary>
        private void InitialiseAcquisionControls()
        {
            // The review control's selection goes through ctlReviewAcquire_OnCardAcquired, which
            // can ask before taking a card already owned by another user. The reader, station and
            // cloud events below go straight to the closing path.
            ctlReviewAcquire.AssociatedUser = _user;
            ctlReviewAcquire.CredentialSelected += ctlReviewAcquire_OnCardAcquired;

            ctlConsoleReaderAcquire1.CardSelected += OnCardAcquired;
            ctlConsoleReaderAcquire1.AssociatedUser = _user;

            ctlSiferStationAcquire1.CardSelected += OnCardAcquired;
            ctlSiferStationAcquire1.AssociatedUser = _user;

            ctlCloudCredentialAcquire1.CardAssigned += ctlCloudCredentialAcquire1_Acquired;
            ctlCloudCredentialAcquire1.AssociatedUser = _user;
        }

        /// <summary>
        /// Called when the dialog form is loaded
        /// </summary>
        private void frmSelectCredentialAcquire_Load(object sender, EventArgs e)
        {
            // Prevent resetting the component if the designer reloads
            if (DesignMode)
            {
                // Skips all runtime loading while the form is hosted in the designer, which has no
                // client session or registry state to work with.
                return;
            }

            // Refreshes cloud pool details and review results before the plugin tabs are added.
            ctlCloudCredentialAcquire1.LoadPoolDetails();
            ctlReviewAcquire.RefreshResults();

            // Must run before the saved tab is restored, so that a saved plugin tab name can be
            // found by FindByName below.
            InitialiseIntegrationForms();

            // Load Wiegand Console Readers.
            var controllers = ClientContext.ClientSession.DataServices.ListAll<CommunicationService>().Where(ch => ch.HandlerType == CommunicationHandlerType.CloudCredentialService && ch.RunMode != CommsServiceRunMode.Disabled).Count();
            CloudCredentialAcquire.Visibility = controllers > 0 ? LayoutVisibility.Always : LayoutVisibility.Never;

            // Load Selected Tab
            tabbedControlGroup1.SelectedTabPage = tabbedControlGroup1.TabPages.FindByName(SavedSelectedTabPageName) as LayoutGroup;

            // FindByName yields null when the saved name no longer matches a page, for example
            // when a plugin is no longer licensed, or when the match is not a LayoutGroup. In that
            // case the Review page is used instead.
            if (tabbedControlGroup1.SelectedTabPage == null)
            {
                tabbedControlGroup1.SelectedTabPage = ReviewAcquire;
            }

            // Initialises the starting tab non-interactively, so a failure is logged and shown
            // inside the pane without a message box.
            InitialiseIntegrationControlContent(tabbedControlGroup1.SelectedTabPage, false);

            // Loads the console reader settings from the same registry key that the closing
            // handler writes.
            ReadSavedConsoleReaderSettings();

            // Subscribed only after the starting tab is set, so restoring the saved selection does
            // not write the registry or trigger interactive initialisation.
            tabbedControlGroup1.SelectedPageChanged += tabbedControlGroup1_SelectedPageChanged;
        }

        private void tabbedControlGroup1_SelectedPageChanged(object sender, LayoutTabPageChangedEventArgs e)
        {
            //Store the selected tab page
            if (e.Page != null)
            {
                // Writes the page name to the registry on every tab change, so the next time the
                // dialog opens it starts on that page.
                SavedSelectedTabPageName = e.Page.Name;
            }

            // The cloud tab reloads pool details each time it is shown. Every other tab goes
            // through lazy initialisation, which returns at once for built-in tabs because their
            // Tag is not an IPluginDescription.
            if (e.Page == CloudCredentialAcquire)
            {
                ctlCloudCredentialAcquire1.LoadPoolDetails();
            }
            else
            {
                InitialiseIntegrationControlContent(e.Page, true);
            }
        }

        /// <summary>
        /// Saves the console reader settings to the registry
        /// </summary>
        private void SaveConsoleReaderSettings()
        {
            // Walks a fixed chain of current-user subkeys ending in ConsoleReader\ComPort.
            // CreateSubKey opens a key that already exists or creates it, and the reader control
            // writes its settings into the innermost key.
            using (RegistryKey companyKey = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("DorteVio"))
            using (RegistryKey productKey = companyKey.CreateSubKey("Integriti"))
            using (RegistryKey consoleReaderKey = productKey.CreateSubKey("ConsoleReader"))
            using (RegistryKey comPortKey = consoleReaderKey.CreateSubKey("ComPort"))
            {
                ctlConsoleReaderAcquire1.SaveSettings(comPortKey);
            }
        }

        /// <summary>
        /// Reads the saved console reader settings from the registry
        /// </summary>
        private void ReadSavedConsoleReaderSettings()
        {
            // Uses the same key chain as the save method, so reads and writes match. Creating the
            // keys here means that on a first run the control is given an empty key rather than
            // null.
            using (RegistryKey companyKey = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("DorteVio"))
            using (RegistryKey productKey = companyKey.CreateSubKey("Integriti"))
            using (RegistryKey consoleReaderKey = productKey.CreateSubKey("ConsoleReader"))
            using (RegistryKey comPortKey = consoleReaderKey.CreateSubKey("ComPort"))
            {
                ctlConsoleReaderAcquire1.LoadSettings(comPortKey);
            }
        }

        /// <summary>
        /// Gets or sets the saved selected tab page name
        /// </summary>
        private string SavedSelectedTabPageName
        {
            get
            {
                // Reads the stored tab name, passing the Review page's name as the default. The
                // as-cast yields null for a non-string value, and Load then falls back to the
                // Review page.
                return RegistryHelper.GetValueSetDefault(Registry.CurrentUser, RegistryKeys.SAVED_TAB_PAGE_NAME_SUBKEY_PATH, SELECTED_TAB_PAGE_NAME_REG_SUBKEY, ReviewAcquire.Name) as string;
            }

            set
            {
                // Stores the name under the same subkey path and value name that the getter reads.
                RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.SAVED_TAB_PAGE_NAME_SUBKEY_PATH, SELECTED_TAB_PAGE_NAME_REG_SUBKEY, value);
            }
        }

        /// <summary>
        /// Adds the registered integration forms (ICredentialProvider)
        /// </summary>
        private void InitialiseIntegrationForms()
        {
            // Each plugin must pass the licence check first. The generator interface is tested
            // before the provider interface, so a plugin implementing both gets generator tabs
            // only.
            foreach (var pd in IntegrationManager.Instance.PluginsManager.GetPlugins())
            {
                if (!ValidateIntegrationPlugin(pd)) continue;

                var generatorPlugin = pd as IExternalCredentialGenerator;
                if (generatorPlugin != null)
                {
                    AssignCredentialGeneratorPlugin(generatorPlugin);
                }
                else
                {
                    var providerPlugin = pd as ICredentialProvider;
                    if (providerPlugin != null)
                    {
                        AssignCredentialProviderPlugin(providerPlugin);
                    }
                }
            }
        }

        /// <summary>
        /// Validates integrations to determine licensing
        /// </summary>
        /// <param name="plugin"></param>
        /// <returns></returns>
        private bool ValidateIntegrationPlugin(IPluginDescription plugin)
        {
            // Plugins that declare their own licence requirements use the shared integration
            // check. All others fall back to the credential provider check below.
            if (plugin is ISpecifyLicenseRequirements)
            {
                return IXLAVO.Integriti.Integration.Client.Util.CheckIntegrationLicensing(plugin, false);
            }
            else
            {
                return CheckCredentialProviderLicensing(plugin);
            }
        }

        /// <summary>
        /// Checks credential provider licensing
        /// </summary>
        /// <param name="plugin"></param>
        /// <returns></returns>
        private bool CheckCredentialProviderLicensing(IPluginDescription plugin)
        {
            //If we didn't implement the license checking interface, we should try to use ICredentialProvider which implements it with none as the required version.
            var provider = plugin as ICredentialProvider;
            // A plugin with neither the licence interface nor the provider interface is rejected.
            if (provider == null) return false;

            // The licensed software version must be at least the version the provider requires.
            if (ClientContext.ClientSession.SoftwareLicenseInfo.LicensedVersion < provider.RequiredIntegritiVersion) return false;

            // The provider's feature value is cast to ushort and must be a defined FeatureType and
            // present in the licence. An undefined value is rejected rather than cast blindly.
            if (!Enum.IsDefined(typeof(FeatureType), (ushort)provider.FeatureType) || !global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, (FeatureType)(ushort)provider.FeatureType)) return false;

            return true;
        }

        /// <summary>
        /// Assigns the credential generator plugin
        /// </summary>
        /// <param name="externalCredGen">Generator</param>
        private void AssignCredentialGeneratorPlugin(IExternalCredentialGenerator externalCredGen)
        {
            // Adds one tab per matching category, each with its own acquire control. A generator
            // that supports biometric and mobile types gets two tabs, while several biometric
            // flags still give only one biometric tab, because Any stops at the first match.
            if (BiometricCredentialData.BiometricCredentialTypes.Any(st => externalCredGen.SupportedCredentialTypes.HasFlag(st))) AddExternalGeneratorTab(externalCredGen, new BiometricCredentialAcquireControl());
            if (externalCredGen.SupportedCredentialTypes.HasFlag(ExternalCredentialType.Mobile)) AddExternalGeneratorTab(externalCredGen, new MobileCredentialAcquireControl());
            if (externalCredGen.SupportedCredentialTypes.HasFlag(ExternalCredentialType.ExternalEncoder)) AddExternalGeneratorTab(externalCredGen, new ExternalEncoderCredentialAcquireControl());
            if (externalCredGen.SupportedCredentialTypes.HasFlag(ExternalCredentialType.ImageCredential)) AddExternalGeneratorTab(externalCredGen, new ImageCredentialAcquireControl());
        }

        /// <summary>
        /// Adds an external generator tab
        /// </summary>
        /// <param name="externalCredGen">Credential Generator</param>
        /// <param name="acquireControl">Acquire control for the credential type</param>
        private void AddExternalGeneratorTab(IExternalCredentialGenerator externalCredGen, IAcquireControl acquireControl)
        {
            // Declared outside the try block so the catch can remove a partly built tab page.
            LayoutControlGroup tabPane = null;
            try
            {
                // The type is the OR of the acquire control's supported types. The same value is
                // later recomputed from the sender in the expiry handlers to rebuild the page
                // name.
                tabPane = CreateExternalTabPane(externalCredGen, GetExternalCredentialType(acquireControl));
                ExternalCredentialAcquireControl control = new ExternalCredentialAcquireControl(externalCredGen, _user, acquireControl)
                {
                    Dock = DockStyle.Fill
                };
                control.CredentialsSaved += ExternalControl_CredentialsSaved;
                // Session events are wired only for expiring controls that have expiry enabled;
                // other controls never raise the expiry prompts.
                if (acquireControl is ExpiringControlBase expiringControl && expiringControl.IsExpiryEnabled)
                {
                    control.GeneratorChanged += IntegrationGenerator_SecureSessionExpired;
                    control.SessionChanged += IntegrationGenerator_SessionExpiring;
                }

                // Hides the caption so the control fills the pane. As the pane's first item, it is
                // what lazy initialisation and the expiry handlers find through
                // Items.FirstOrDefault.
                tabPane.AddItem(tabPane.Text, control).TextVisible = false;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error initialising external credential acquire control for {0}", externalCredGen.PluginName);
                tabbedControlGroup1.RemoveTabPage(tabPane);
            }
        }

        /// <summary>
        /// Gets the external credential type
        /// </summary>
        /// <param name="acquireControlObject">Acquire control object</param>
        /// <returns></returns>
        private ExternalCredentialType GetExternalCredentialType(object acquireControlObject)
        {
            // Starts at zero and ORs in each supported type. For example, {Mobile} gives Mobile. A
            // sender that is not an IAcquireControl gives zero, which GetExternalTabPaneType
            // treats as "use all of the generator's types".
            ExternalCredentialType returnValue = 0;
            if (!(acquireControlObject is IAcquireControl acquireControl)) return returnValue;

            foreach (var item in acquireControl.SupportedCredentialTypes) returnValue |= item;
            return returnValue;
        }

        /// <summary>
        /// Called when the Secure Session has expired
        /// </summary>
        private void IntegrationGenerator_SecureSessionExpired(object sender, EventArgs<IExternalCredentialGenerator> e)
        {
            // The event can arrive off the UI thread, so the handler re-posts itself through
            // BeginInvoke and returns, then runs again on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { IntegrationGenerator_SecureSessionExpired(sender, e); });
                return;
            }

            // Rebuilds the page name in the same way as CreateExternalTabPane: plugin name,
            // "IntegrationAcquire_", then the type label.
            string generatorType = GetExternalTabPaneType(e.Data, GetExternalCredentialType(sender));
            string pluginName = IntegrationHelper.GetPluginName(e.Data);

            LayoutGroup tabPane = tabbedControlGroup1.TabPages.FindByName(pluginName + "IntegrationAcquire_" + generatorType) as LayoutGroup;
            LayoutControlItem thisControl = tabPane.Items.FirstOrDefault() as LayoutControlItem;
            if (thisControl == null) return;

            var controlAsControl = thisControl.Control;
            // Acts only when the hosted control was initialised, which is marked by a Tag of true.
            // A tab that was never opened has no session to lose.
            if (controlAsControl == null || !(controlAsControl.Tag is bool dataHasBeenAdded && dataHasBeenAdded)) return;

            // Replaces the control with an error label and then alerts the user. The tab stays
            // unusable until the dialog is opened again.
            DisplayErrorInTabPane(tabPane, thisControl, pluginName + " " + generatorType + " Session Expired:\r\nPlease re-open the Credential Acquire window to resume.");
            XtraMessageBox.Show(TS.TranslateFS("Credential Session Expired for {0} {1}: The Credential Acquire window will need to be re-opened to continue.", pluginName, generatorType),
                            "Credential Session Expired", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Called when the Secure Session will expire soon
        /// </summary>
        private void IntegrationGenerator_SessionExpiring(object sender, EventArgs<ExternalCredentialAcquireControl.CredentialSessionArgs> e)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { IntegrationGenerator_SessionExpiring(sender, e); });
                return;
            }

            string generatorType = GetExternalTabPaneType(e.Data.CredGenerator, GetExternalCredentialType(sender));
            string pluginName = IntegrationHelper.GetPluginName(e.Data.CredGenerator);
            string tabPaneName = pluginName + "IntegrationAcquire_" + generatorType;

            // Skips the prompt only when this plugin's tab is not selected and the control cannot
            // refresh. If either condition holds, processing continues.
            if (!tabbedControlGroup1.SelectedTabPageName.Equals(tabPaneName) && !e.Data.ControlWithCredSession.CanRefresh()) return;

            var controlAsControl = e.Data.ControlTag;
            // As in the expired handler, an uninitialised control (ControlTag not true) is
            // ignored.
            if (!(controlAsControl is bool dataHasBeenAdded && dataHasBeenAdded)) return;

            var result = WinFormsMessageBox.ShowWithResult(TS.Translate("The Credential Session for " + pluginName + " will expire within 2 minutes due to being idle. If the session expires, all unsaved credentials will be lost." +
                                        "\r\nRefresh the Session now?"), TS.Translate("Credential Session Expiring"), 29000, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            // Yes tries to keep the session alive, No stops the expiry timer, and any other result
            // changes nothing.
            if (result == DialogResult.Yes)
            {
                try
                {
                    // A failure here is reported and logged, but the dialog stays open.
                    e.Data.ControlWithCredSession.ResetState2();
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show("An exception was thrown keeping the Credential Session alive: " + ex.Message, "Error Refreshing Credential Session");
                    Log.WriteException(LogLevel.Error, ex, "An exception was thrown keeping the Credential Session alive for " + e.Data.CredGenerator.IntegrationName);
                }
            }
            else if (result == DialogResult.No)
            {
                e.Data.ControlWithCredSession.StopTimer();
            }
        }


        /// <summary>
        /// Lazily initialises plugin tabs whose pane Tag is a plugin and whose first item hosts a
        /// control not yet flagged. Generator controls get Initialize, while provider editors get
        /// the user and a new ApiScope. The flag is set only on success, so a failed tab is tried
        /// again the next time it is selected.
        /// </summary>
        private void InitialiseIntegrationControlContent(LayoutGroup tabPane, bool isInteractive)
        {
            if (!(tabPane?.Tag is IPluginDescription plugin)) return;
            var thisControl = tabPane.Items.FirstOrDefault() as LayoutControlItem;
            if (thisControl == null) return;

            var ctrl = thisControl.Control;
            if (ctrl != null && !(ctrl.Tag is bool dataHasBeenAdded && dataHasBeenAdded))
            {
                try
                {
                    if (ctrl is ExternalCredentialAcquireControl extPanel)
                    {
                        extPanel.Initialize();
                    }
                    else if (ctrl is ICredentialEditor credEditor)
                    {
                        credEditor.InitializeControl(_user);
                        credEditor.AssignIntegritiAPI(new ApiScope());
                    }

                    ctrl.Tag = true;
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Error, ex, "Error initialising {0} external credential acquire control", plugin.PluginName);
                    DisplayErrorInTabPane(tabPane, thisControl, "Unable to Initialise:\r\nSee Logs for further details.");
                    // isInteractive is true only for tab changes. At load, a failure is only
                    // logged and shown in the pane.
                    if (isInteractive)
                    {
                        XtraMessageBox.Show(TS.TranslateFS("Error Initialising {0}: {1}",
                            IntegrationHelper.GetPluginName(plugin), ex.Message), ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void DisplayErrorInTabPane(LayoutGroup tabPane, LayoutControlItem controlItem, string message)
        {
            // BeginUpdate and EndUpdate batch the layout changes. The control item is hidden and a
            // centred, translated label takes its place.
            layoutControl1.BeginUpdate();
            controlItem.Visibility = LayoutVisibility.Never;
            if (tabPane.AddItem(new SimpleLabelItem()) is SimpleLabelItem item)
            {
                item.Text = TS.Translate(message);
                item.AppearanceItemCaption.Options.UseTextOptions = true;
                item.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            }
            layoutControl1.EndUpdate();
        }

        /// <summary>
        /// Assigns the credential provider plugin
        /// </summary>
        /// <param name="externalCredProv">External Credential Provider</param>
        private void AssignCredentialProviderPlugin(ICredentialProvider externalCredProv)
        {
            // Provider tabs are created with type 0, which gives an empty label. The name is then
            // plugin name plus "IntegrationAcquire_", and the caption is the plugin name alone.
            var tabPane = CreateExternalTabPane(externalCredProv, 0);

            try
            {
                var integrationEditorType = externalCredProv.RetrieveCredentialEditorType();
                // The editor type must be both a Control and an ICredentialEditor. Otherwise an
                // info entry is logged and the created tab is left with no item.
                if (integrationEditorType == null || !typeof(Control).IsAssignableFrom(integrationEditorType) || !typeof(ICredentialEditor).IsAssignableFrom(integrationEditorType))
                {
                    Log.Write(LogLevel.Info, "The credential provider '{0}' returned a null or an incompatible ICredentialEditor Control", tabPane.Text);
                    return;
                }

                // Created through the parameterless constructor. Any exception from here on is
                // caught below, which removes the tab.
                Control ctrl = Activator.CreateInstance(integrationEditorType) as Control;
                ctrl.Dock = DockStyle.Fill;
                var credEditor = (ICredentialEditor)ctrl;
                // The editor's selection is handled by IntegrationControl_CardSelected, which
                // reads SelectedCredential from the sender.
                credEditor.CardSelected += IntegrationControl_CardSelected;

                var layoutItem = tabPane.AddItem(tabPane.Text, ctrl);
                layoutItem.TextVisible = false;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "Error initialising external credential provider control for {0}", externalCredProv.PluginName);
                tabbedControlGroup1.RemoveTabPage(tabPane);
            }
        }

        /// <summary>
        /// Creates an external tab pane
        /// </summary>
        /// <param name="plugin">Plugin</param>
        /// <param name="credType">Credential Type</param>
        /// <returns></returns>
        private LayoutControlGroup CreateExternalTabPane(IPluginDescription plugin, ExternalCredentialType credType)
        {
            // Appends a new page to the tabbed group; the caller fills it.
            var pane = this.tabbedControlGroup1.AddTabPage();

            string pluginName = IntegrationHelper.GetPluginName(plugin);
            string generatorType = GetExternalTabPaneType(plugin, credType);

            // The name must be reproducible from the plugin and type, because the expiry handlers
            // find the page by it. For example, plugin X with Mobile gives the name
            // "XIntegrationAcquire_Mobile Credential" and the caption "X Mobile Credential".
            pane.Name = pluginName + "IntegrationAcquire_" + generatorType;
            pane.Text = pluginName;
            if (!string.IsNullOrEmpty(generatorType))
            {
                pane.Text += " " + generatorType;
            }

            // Uses the plugin's company logo when one is returned. Otherwise it uses the
            // registered display icon for the device type converted from the plugin's new device
            // type, with GenericDevice passed as the second argument.
            object icon = ActionHelpers.GetCompanyLogo(plugin as IIntegrationSummary) ?? (object)EntityInfo.Registry.GetTypeInfo(IntegratedDevice.ConvertDeviceType(IntegrationHelper.ConvertDeviceType(plugin.RetrieveNewDeviceType(), IntegratedDeviceType.GenericDevice))).IconForDisplay;
            if (icon is DevExpress.Utils.Svg.SvgImage svgIcon)
            {
                pane.CaptionImageOptions.SvgImage = svgIcon;
            }
            else if (icon is Image imageIcon)
            {
                pane.CaptionImageOptions.Image = imageIcon;
            }
            pane.CaptionImageOptions.SvgImageSize = new Size(32, 32);

            pane.Tag = plugin; //Plugin Tag so it can be used to initialise the control on load
            return pane;
        }

        /// <summary>
        /// Gets the external tab pane type
        /// </summary>
        /// <param name="plugin">Plugin</param>
        /// <param name="credType">Credential Type</param>
        /// <returns></returns>
        private string GetExternalTabPaneType(IPluginDescription plugin, ExternalCredentialType credType)
        {
            // Providers always get an empty label, so each provider has a single tab.
            if (plugin is ICredentialProvider) return ""; //Don't filter a given provider

            // Zero means no single control's types were given, so all of the generator's supported
            // types are used.
            if (credType == 0)
            {
                var generatorPlugin = plugin as IExternalCredentialGenerator;
                credType = generatorPlugin.SupportedCredentialTypes;
            }

            //Deal with combination types
            if (BiometricCredentialData.BiometricCredentialTypes.Any(ct => credType.HasFlag(ct))) return TS.Translate("Biometric");
            // The checks run in order (biometric, mobile, encoder, image) and the first match
            // wins. For example, Mobile|ImageCredential gives "Mobile Credential", and no match
            // gives "".
            if (credType.HasFlag(ExternalCredentialType.Mobile)) return TS.Translate("Mobile Credential");
            if (credType.HasFlag(ExternalCredentialType.ExternalEncoder)) return TS.Translate("Encoder");
            if (credType.HasFlag(ExternalCredentialType.ImageCredential)) return TS.Translate("Image Credential");
            return "";
        }

        /// <summary>
        /// Called when the user badge is acquired
        /// </summary>
        private void ctlReviewAcquire_OnCardAcquired(object sender, EventArgs e)
        {
            // If the found card already belongs to a user, confirmation is required. Declining
            // keeps the dialog open.
            var addedCred = ctlReviewAcquire.FoundCard;
            if (addedCred.User != null && DialogResult.Yes != MessageBox.Show(TS.TranslateFS("A matching card is already associated with {0}" + "\r\n\r\n" + "If you continue (and save the new user) this card will be removed from {0}" + "\r\n\r\n" + "Continue?", addedCred.User.ToString()), TS.Translate("Card Already Allocated"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                // Setting None cancels any pending close, so the user can pick a different card.
                DialogResult = DialogResult.None;
                return;
            }

            OnCardAcquired(new List<CredentialBase>() { addedCred });
        }


        /// <summary>
        /// Called when a card is acquired
        /// </summary>
        private void OnCardAcquired(object sender, CardNotificationArgs e)
        {
            // Shared by the console reader and enrolment station controls.
            OnCardAcquired(e.Cards);
        }

        /// <summary>
        /// Called when a card is acquired
        /// </summary>
        private void ctlCloudCredentialAcquire1_Acquired(object sender, CardNotificationArgs e)
        {
            OnCardAcquired(e.Cards);
        }

        /// <summary>
        /// Called when an external credential control has saved credentials
        /// </summary>
        private void ExternalControl_CredentialsSaved(object sender, CardNotificationArgs e)
        {
            // This path additionally carries the save flag and message texts that the plugin
            // control reports.
            OnCardAcquired(e.Cards);
            ShouldSaveUser = e.ShouldSaveUser;
            Message = e.Message;
            Heading = e.Heading;
        }

        /// <summary>
        /// Called when a card is acquired
        /// </summary>
        private void IntegrationControl_CardSelected(object sender, EventArgs e)
        {
            var iCredentialEditor = sender as ICredentialEditor;
            // Wraps the editor's single selected credential in a list for the common closing path.
            OnCardAcquired(new List<CredentialBase>() { iCredentialEditor.SelectedCredential });
        }

        /// <summary>
        /// Completes the dialog process and sets the result
        /// </summary>
        /// <param name="cardsAssociatedWithUser">Cards to set as Result</param>
        private void OnCardAcquired(IEnumerable<CredentialBase> cardsAssociatedWithUser)
        {
            // Every acquisition path ends here: store the credentials, mark the result OK, then
            // close.
            SelectedCredentials = cardsAssociatedWithUser;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Called when the form is closed
        /// </summary>
        private void frmSelectCredentialAcquire_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Save Registry Settings
            SaveConsoleReaderSettings();
            //Dispose any event handlers we might have attached
            ctlConsoleReaderAcquire1.Dispose();
            // On every close, whether OK or cancelled, both hardware acquisition controls are
            // disposed, after their settings were saved above.
            ctlSiferStationAcquire1.Dispose();

            //Dispose any Integration Controls.
            foreach (var control in this.Controls.OfType<ICredentialEditor>())
            {
                (control as Control).Dispose();
            }
        }

        /// <summary>
        /// Disposes the form and its components
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer-owned components before the base form disposes itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Renders the credential type specific forms
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCredentialAcquireForm));
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            ctlReviewAcquire = new CredentialAcquireControl();
            ctlConsoleReaderAcquire1 = new ConsoleReaderAcquireControl();
            ctlCloudCredentialAcquire1 = new CloudCredentialAcquireControl();
            ctlSiferStationAcquire1 = new SiferStationAcquireControl();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            ReviewAcquire = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            WiegandConsoleReaderAcquire = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            SiferEnrolmentStationAcquire = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            CloudCredentialAcquire = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabbedControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ReviewAcquire).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)WiegandConsoleReaderAcquire).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)SiferEnrolmentStationAcquire).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)CloudCredentialAcquire).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(ctlReviewAcquire);
            layoutControl1.Controls.Add(ctlConsoleReaderAcquire1);
            layoutControl1.Controls.Add(ctlCloudCredentialAcquire1);
            layoutControl1.Controls.Add(ctlSiferStationAcquire1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(1722, 884);
            layoutControl1.TabIndex = 24;
            layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // ctlReviewAcquire
            // 
            ctlReviewAcquire.HelpLabel = "Help";
            ctlReviewAcquire.Location = new System.Drawing.Point(20, 82);
            ctlReviewAcquire.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            ctlReviewAcquire.Name = "ctlCredentialAcquire1";
            ctlReviewAcquire.Size = new System.Drawing.Size(1682, 782);
            ctlReviewAcquire.TabIndex = 4;
            ctlReviewAcquire.ToDoLabel = "ToDo";
            ctlReviewAcquire.Visible = false;
            // 
            // ctlConsoleReaderAcquire1
            // 
            ctlConsoleReaderAcquire1.Location = new System.Drawing.Point(20, 82);
            ctlConsoleReaderAcquire1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            ctlConsoleReaderAcquire1.Name = "ctlConsoleReaderAcquire1";
            ctlConsoleReaderAcquire1.Size = new System.Drawing.Size(1682, 782);
            ctlConsoleReaderAcquire1.TabIndex = 9;
            ctlConsoleReaderAcquire1.Visible = false;
            // 
            // ctlCloudCredentialAcquire1
            // 
            ctlCloudCredentialAcquire1.AssociatedUser = null;
            ctlCloudCredentialAcquire1.Location = new System.Drawing.Point(20, 82);
            ctlCloudCredentialAcquire1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            ctlCloudCredentialAcquire1.Name = "ctlCloudCredentialAcquire1";
            ctlCloudCredentialAcquire1.Size = new System.Drawing.Size(1682, 782);
            ctlCloudCredentialAcquire1.TabIndex = 19;
            ctlCloudCredentialAcquire1.Visible = false;
            // 
            // ctlSiferStationAcquire1
            // 
            ctlSiferStationAcquire1.Location = new System.Drawing.Point(20, 82);
            ctlSiferStationAcquire1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            ctlSiferStationAcquire1.Name = "ctlSiferStationAcquire1";
            ctlSiferStationAcquire1.Size = new System.Drawing.Size(1682, 782);
            ctlSiferStationAcquire1.TabIndex = 14;
            ctlSiferStationAcquire1.Visible = false;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new BaseLayoutItem[] { tabbedControlGroup1 });
            Root.Name = "Root";
            Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            Root.Size = new System.Drawing.Size(1722, 884);
            Root.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            tabbedControlGroup1.AllowCustomizeChildren = false;
            tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
            tabbedControlGroup1.Name = "tabbedControlGroup1";
            tabbedControlGroup1.SelectedTabPage = ReviewAcquire;
            tabbedControlGroup1.Size = new System.Drawing.Size(1722, 884);
            tabbedControlGroup1.TabPages.AddRange(new BaseLayoutItem[] { ReviewAcquire, WiegandConsoleReaderAcquire, SiferEnrolmentStationAcquire, CloudCredentialAcquire });
            // 
            // ReviewAcquire
            // 
            ReviewAcquire.CaptionImageOptions.SvgImage = ImageResources.DBEdit_Review_All;
            ReviewAcquire.CaptionImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.CommonPalette;
            ReviewAcquire.CaptionImageOptions.SvgImageSize = new Size(32, 32);
            ReviewAcquire.Items.AddRange(new BaseLayoutItem[] { layoutControlItem4 });
            ReviewAcquire.Location = new System.Drawing.Point(0, 0);
            ReviewAcquire.Name = "ReviewAcquire";
            ReviewAcquire.Size = new System.Drawing.Size(1688, 788);
            ReviewAcquire.Text = TS.Translate("Review");
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = ctlReviewAcquire;
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(1688, 788);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // WiegandConsoleReaderAcquire
            // 
            WiegandConsoleReaderAcquire.CaptionImageOptions.Image = ImageResources.ConsoleReader_32x32;
            WiegandConsoleReaderAcquire.Items.AddRange(new BaseLayoutItem[] { layoutControlItem3 });
            WiegandConsoleReaderAcquire.Location = new System.Drawing.Point(0, 0);
            WiegandConsoleReaderAcquire.Name = "WiegandConsoleReaderAcquire";
            WiegandConsoleReaderAcquire.Size = new System.Drawing.Size(1688, 788);
            WiegandConsoleReaderAcquire.Text = TS.Translate("Wiegand Console Reader");
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = ctlConsoleReaderAcquire1;
            layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(1688, 788);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // SiferEnrolmentStationAcquire
            // 
            SiferEnrolmentStationAcquire.CaptionImageOptions.Image = ImageResources.ConsoleReader_32x32;
            SiferEnrolmentStationAcquire.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1 });
            SiferEnrolmentStationAcquire.Location = new System.Drawing.Point(0, 0);
            SiferEnrolmentStationAcquire.Name = "SiferEnrolmentStationAcquire";
            SiferEnrolmentStationAcquire.Size = new System.Drawing.Size(1688, 788);
            SiferEnrolmentStationAcquire.Text = TS.Translate("SIFER Enrolment Station");
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = ctlSiferStationAcquire1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(1688, 788);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // CloudCredentialAcquire
            // 
            CloudCredentialAcquire.CaptionImageOptions.Image = ImageResources.CloudCredential_32x32;
            CloudCredentialAcquire.Items.AddRange(new BaseLayoutItem[] { layoutControlItem2 });
            CloudCredentialAcquire.Location = new System.Drawing.Point(0, 0);
            CloudCredentialAcquire.Name = "CloudCredentialAcquire";
            CloudCredentialAcquire.Size = new System.Drawing.Size(1688, 788);
            CloudCredentialAcquire.Text = TS.Translate("Cloud Credential");
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = ctlCloudCredentialAcquire1;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(1688, 788);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // frmSelectCredentialAcquire
            // 
            AutoScaleDimensions = new SizeF(9F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1722, 884);
            Controls.Add(layoutControl1);
            IconOptions.Icon = (System.Drawing.Icon)resources.GetObject("frmSelectCredentialAcquire.IconOptions.Icon");
            Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            Name = "frmSelectCredentialAcquire";
            StartPosition = FormStartPosition.CenterScreen;
            Text = TS.Translate("Card Acquire");
            FormClosing += frmSelectCredentialAcquire_FormClosing;
            Load += frmSelectCredentialAcquire_Load;
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)tabbedControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)ReviewAcquire).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)WiegandConsoleReaderAcquire).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)SiferEnrolmentStationAcquire).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)CloudCredentialAcquire).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ResumeLayout(false);
        }
    }
}
