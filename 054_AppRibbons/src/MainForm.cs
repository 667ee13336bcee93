/*
 * Hosts the designer client's main ribbon window. The constructor applies the theme and
 * permissions, sets up the docking layout and integrations, builds the ribbon and registers the
 * service status buttons. Load applies the operator's preferred layout, and Shown starts the
 * monitors and runs the activation, password, two-factor and site keyword checks. Layout work goes
 * through the ReviewDockingLayout singleton and site filtering through the NavigationState
 * singleton; both are created here before use. The Quit, Log Out, logout-prompt, failed-password
 * and form-closing paths all end in ShutDownTheApplication, which is guarded so its body runs
 * once.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Singletons;
using App.Schematics;

namespace App.Ribbons
{
    public sealed class MainForm : RibbonForm
    {
        #region Private Variables
        /// <summary>
        /// The ReviewDockingLayout singleton, cached by SetupLayout; ApplyLayout, SaveCurrentLayout
        /// and ShutDownTheApplication dereference it, so SetupLayout must run before any of them.
        /// </summary>
        private ReviewDockingLayout m_dockingLayout;
        /// <summary>
        /// The NavigationState singleton, assigned in SetupSiteTree after CreateInstance.
        /// </summary>
        private NavigationState m_siteBLL;
        /// <summary>
        /// Reused until it closes without a Yes result; LogoutForm_FormClosed then replaces it with
        /// a fresh instance.
        /// </summary>
        private LogoutForm m_logoutForm;
        /// <summary>
        /// Created at the end of the constructor, started in frmMain_Shown and stopped in
        /// ShutDownTheApplication.
        /// </summary>
        private TaskbarWarningBadge m_alertMonitor;
        /// <summary>
        /// Set by SetupLicensing. It must be set before InitializeLayout and the service
        /// registration block read it, which the constructor's call order ensures.
        /// </summary>
        private bool m_isInstallerMode;
        /// <summary>
        /// Guard set on the first pass through ShutDownTheApplication. It makes repeat calls return
        /// early and stops frmMain_FormClosing from asking to save a second time after Quit.
        /// </summary>
        private bool m_applicationIsCurrentlyClosing;
        /// <summary>
        /// Null whenever no alert viewer is open; SmallAlertViewer_FormClosed resets it so the next
        /// alert builds a new window.
        /// </summary>
        private NotificationForm m_alertViewer = null;

        private IContainer components;
        private RibbonControl ribbon;
        private RibbonStatusBar ribbonStatusBar;
        private DefaultLookAndFeel defaultLookAndFeel;
        private ApplicationMenu m_applicationMenu;
        private DockManager m_dockManager;
        private BarButtonItem btnChangePassword;
        private BarButtonItem btnLogOut;
        private BarButtonItem btnQuit;
        private BarButtonItem btnShowLogViewer;
        private BarStaticItem lblLoginStatus;
        private BarButtonItem lblVersionInfo;
        private BarButtonItem btnAppServerStatus;
        private BarButtonItem btnCCTV32ServerStatus;
        private BarButtonItem btnControllerServerStatus;
        private PopupMenu m_menuServiceControl;
        private BarButtonItem btnStartService;
        private BarButtonItem btnStopService;
        private DevExpress.XtraBars.Docking2010.DocumentManager m_documentManager;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView;
        private BarStaticItem lblInstallerData;
        private BarButtonItem btnSystemSettings;
        private BarButtonItem btnHelpFolder;
        private BarButtonItem btnCCTV64ServerStatus;
        private BarEditItem barItemSiteEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit repositoryItemSiteTree;
        private DevExpress.XtraTreeList.TreeList m_navBarTreeLookupEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private BarButtonItem barBtnUnfiltered;
        private BarButtonItem barBtnFilterToSite;
        private BarButtonItem barBtnFilterToSubsites;
        private BarHeaderItem barHeaderItem1;
        private SkinDropDownButtonItem m_applicationTheme;
        private SkinPaletteDropDownButtonItem m_applicationThemePalette;
        private BarButtonItem btnGenerateSupportData;
        private BarButtonItem btnSystemWarnings;

        /// <summary>
        /// Receives the status buttons in the constructor (except in installer mode), is started in
        /// frmMain_Shown and is disposed during shutdown.
        /// </summary>
        private SvgImageCache m_serviceStatusMonitor = new SvgImageCache();
        /// <summary>
        /// Started at the end of construction and stopped in ShutDownTheApplication.
        /// </summary>
        private InactivityTimeoutManager m_sessionMonitor = new InactivityTimeoutManager();
        /// <summary>
        /// Collects the installer-mode menu items created in SetupSaveUIOptions.
        /// </summary>
        private List<BarItem> m_toggleableBarItems = new List<BarItem>();

        /// <summary>
        /// Empty until a command-line argument names an existing file or Save As succeeds.
        /// File.Exists("") is false, so SaveFile always falls back to the Save As dialog while this
        /// is empty.
        /// </summary>
        private string m_fileSaveLocation = "";
        #endregion

        #region Constructors
        /// <summary>
        /// The setup calls run in a fixed order. SetupLicensing fixes installer mode before
        /// InitializeLayout and service registration read it. SetupLayout creates the docking
        /// singleton that LoadPreferredLayout later uses.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            ((BarManager)this.Ribbon.Manager).ShowScreenTipsInMenus = true;

            // The logout form is prepared first so a logout command that arrives later in
            // construction has a form to act on.
            this.SetupLogoutForm();
            this.ValidateAgainstIntegritiPermissions();
            this.SetupLicensing();
            this.SetupLayout();
            this.InitializeIntegrations();
            this.SetupCommandTags();

            // The ribbon pages are built only when a registry is available; otherwise only the
            // designer-defined items appear.
            if (EntityInfo.HasRegistry)
            {
                new RibbonItemBuilder(this).BuildRibbon(ribbon);
            }

            ribbon.ToolbarLocation = RibbonQuickAccessToolbarLocation.Default;

            // Each of the four status buttons is registered with a service name, the local host
            // "." and a caption. In installer mode none are registered, so those buttons keep the
            // hidden visibility set by the designer code.
            if (!m_isInstallerMode)
            {
                m_serviceStatusMonitor.StateChanged += serviceControllerBLL_ServiceStatusUpdated;
                m_serviceStatusMonitor.Register("IntegritiApplicationServer", ".", ClientResources.ServiceStatus_Application, btnAppServerStatus);
                m_serviceStatusMonitor.Register("IntegritiControllerServer", ".", ClientResources.ServiceStatus_Controller, btnControllerServerStatus);
                m_serviceStatusMonitor.Register("IntegritiIntegrationServer32", ".", ClientResources.ServiceStatus_Integration32, btnCCTV32ServerStatus);
                m_serviceStatusMonitor.Register("IntegritiIntegrationServer64", ".", ClientResources.ServiceStatus_Integration64, btnCCTV64ServerStatus);
            }

            FormStateRestorer.Attach(this);
            m_sessionMonitor.StartTimer();
            // A static grid setting, so it affects every GridView in the process, not only those
            // on this form.
            GridView.GuessAutoFilterRowValuesFromFilterAfterRestoreLayout = true;

            this.InitializeLayout();

            // The second argument starts a new menu group. Log Out is left out in installer mode,
            // where only Quit ends the session.
            if (!m_isInstallerMode)
                this.m_applicationMenu.ItemLinks.Add(btnLogOut, true);
            this.m_applicationMenu.ItemLinks.Add(btnQuit, true);

            this.SetupSiteTree();

            m_alertMonitor = new TaskbarWarningBadge(btnSystemWarnings, true);
            // Completes the dock manager's initialization now, before Load applies a layout to it.
            m_dockManager.ForceInitialize();
        }

        private void SetupLogoutForm()
        {
            m_logoutForm = new LogoutForm();
            m_logoutForm.FormClosed += LogoutForm_FormClosed;
        }

        /// <summary>
        /// Runs when the logout prompt closes. Yes tears the session down and restarts the process;
        /// any other result creates a new prompt for the next logout command.
        /// </summary>
        private void LogoutForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            LogoutForm form = sender as LogoutForm;
            if (form == null)
                return;

            if (form.DialogResult == DialogResult.Yes)
            {
                // Unsubscribes first so that closing forms during shutdown cannot re-enter this
                // handler. The disconnect handler is detached so the deliberate logout is not
                // reported as a lost connection.
                m_logoutForm.FormClosed -= LogoutForm_FormClosed;
                ClientSession.Current.DetachDisconnectHandler();
                // Shutdown errors are ignored so that Application.Restart still runs and the
                // operator returns to a fresh login.
                try
                {
                    this.ShutDownTheApplication();
                }
                catch (Exception)
                { }
                Application.Restart();
                return;
            }

            this.SetupLogoutForm();
        }

        /// <summary>
        /// SuspendRedraw(false) stops dock repainting while the preferred layout is applied;
        /// SuspendRedraw(true) turns it back on before the wait form closes.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            using (var loading = new WaitFormScope(TS.TranslateFS("Loading Layout"), TS.Translate("Initializing Window Layout")))
            {
                this.SuspendRedraw(false);

                this.LoadPreferredLayout();

                this.SuspendRedraw(true);
            }
        }

        private void SetupLicensing()
        {
            m_isInstallerMode = FeatureFlags.IsInstallerMode();
        }

        /// <summary>
        /// args[0] is the executable, so args[1] is the first user argument. For example, launching
        /// with "C:\sys.bak" as an existing file makes it the default save target. The blank layout
        /// reset and the save menu items follow in that order.
        /// </summary>
        private void InitializeLayout()
        {
            string[] args = Environment.GetCommandLineArgs();

            if (args.Length > 1 && File.Exists(args[1]))
                m_fileSaveLocation = args[1];

            FeatureFlags.ResetToBlankLayout();

            this.SetupSaveUIOptions();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Applying a layout can replace the quick access toolbar, so the site selector and filter
        /// buttons are put back afterwards.
        /// </summary>
        public void ApplyLayout(Layout layout, bool onlyWindows)
        {
            m_dockingLayout.ApplyLayout(layout, onlyWindows);
            this.RestoreQuickToolbarItems();
        }

        /// <summary>
        /// Closes every panel, resets the stored layout record and then the docking layout itself,
        /// and expands the ribbon if it was minimized.
        /// </summary>
        public void ResetLayout()
        {
            using (new WaitFormScope(TS.TranslateFS("Resetting Layout"), TS.Translate("Resetting layout to Default")))
            {
                this.SuspendRedraw(false);

                ReviewDockingLayout.Instance.CloseAllPanels();
                Layout currentLayout = ReviewDockingLayout.Instance.GetLayout();
                // A failure while resetting the stored layout is ignored so the on-screen reset
                // still completes.
                try
                {
                    if (currentLayout != null)
                        ActionHelpers.ResetLayout(currentLayout);
                }
                catch
                { }

                ReviewDockingLayout.Instance.ResetLayout();
                Ribbon.Minimized = false;

                this.SuspendRedraw(true);
            }
        }

        /// <summary>
        /// The current theme is sent to the server before the dialog opens. The list holds every
        /// personal layout of the current operator, and the active layout id is passed so it can be
        /// identified.
        /// </summary>
        public void ShowPersonalLayouts()
        {
            this.UpdateOperatorTheme();
            ManageLayoutsForm.ShowManageDialog(ClientSession.Current.DataServices.CreateQuery<PersonalLayout>().Where(Filter.Equal("Operator", ClientSession.Current.CurrentOperator)).List(),
                               ReviewDockingLayout.Instance.LayoutId);
        }

        /// <summary>
        /// Lists all system layouts, with no application-type filter, alongside the active layout
        /// id.
        /// </summary>
        public void ShowSystemLayouts()
        {
            this.UpdateOperatorTheme();
            List<SystemLayout> layouts = ClientSession.Current.DataServices.CreateQuery<SystemLayout>().List();
            ClientSession.Current.DataServices.CreateQuery<Layout>().List();
            ManageLayoutsForm.ShowManageDialog(layouts, ReviewDockingLayout.Instance.LayoutId);
        }

        /// <summary>
        /// Like OpenLayoutViewer, this first pushes the current skin and palette to the server and
        /// then hands off to a layout-saving helper.
        /// </summary>
        public void OpenLayoutDesigner()
        {
            this.UpdateOperatorTheme();
            ClientMetadataHolder.Instance.SaveTrackedLayout();
        }

        public void OpenLayoutViewer()
        {
            this.UpdateOperatorTheme();
            LayoutSaver.SaveAsNew();
        }

        /// <summary>
        /// Offers the system layouts for this application type, plus the operator's personal
        /// layouts for the same type when CanUsePersonalLayouts is granted. Cancelling the selector
        /// returns null and leaves everything unchanged. The chosen layout is applied with
        /// onlyWindows true, unlike the startup path, which passes false.
        /// </summary>
        public void LoadLayoutFromDatabase()
        {
            List<Layout> layouts = new List<Layout>();
            List<SystemLayout> systemLayouts = ClientSession.Current.DataServices.CreateQuery<SystemLayout>().Where(Filter.Equal("ApplicationType", ClientSession.Current.ApplicationType)).List();
            layouts.AddRange(systemLayouts);

            if (ClientSession.Current.Permissions.IsFeaturePermitted(fp => fp.CanUsePersonalLayouts))
            {
                List<PersonalLayout> personalLayouts = ClientSession.Current.DataServices.CreateQuery<PersonalLayout>().Where(Filter.And(Filter.Equal("Operator", ClientSession.Current.CurrentOperator), Filter.Equal("ApplicationType", ClientSession.Current.ApplicationType))).List();
                layouts.AddRange(personalLayouts);
            }

            Layout selected = LayoutSelector.Show(layouts);
            if (selected == null)
                return;

            using (new WaitFormScope(TS.TranslateFS("Loading Layout"), TS.TranslateFS("Loading Layout from Database")))
            {
                this.SuspendRedraw(false);
                this.ApplyLayout(selected, true);
                this.SuspendRedraw(true);
            }
        }

        /// <summary>
        /// The permission is checked here as well as in the PermissionCommand tag that
        /// SetupCommandTags stores on the button.
        /// </summary>
        public void OpenSystemSettings()
        {
            if (!ClientSession.Current.Permissions.IsFeaturePermitted(fp => fp.CanAdministerServers))
            {
                XtraMessageBox.Show(TS.Translate("Only the System Administrator (operator with 'Can Administer Servers') can see and edit System Settings"));
                return;
            }
            else
            {
                using (SystemSettingsForm f = new SystemSettingsForm())
                {
                    f.ShowDialog();
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only installer mode gets file-based Save, Save As and Manage Settings items. Save starts
        /// a new group in the application menu, and the other two follow it.
        /// </summary>
        private void SetupSaveUIOptions()
        {
            if (!this.m_isInstallerMode)
                return;

            BarButtonItem save = new BarButtonItem();
            save.ItemClick += BarSave_ItemClick;
            save.Caption = TS.Translate("Save");
            save.Description = TS.Translate("Saves the current system");
            save.ImageOptions.SvgImage = RibbonImages.Icon_Save;
            this.m_applicationMenu.ItemLinks.Add(save, true);
            this.m_toggleableBarItems.Add(save);

            BarButtonItem saveas = new BarButtonItem();
            saveas.ItemClick += SaveAs_ItemClick;
            saveas.Caption = TS.Translate("Save As...");
            saveas.Description = TS.Translate("Saves the current system to a new file");
            saveas.Glyph = RibbonImages.DBEdit_SaveAs_32x32;
            this.m_applicationMenu.ItemLinks.Add(saveas);
            this.m_toggleableBarItems.Add(saveas);

            BarButtonItem manageSystemSettings = new BarButtonItem();
            manageSystemSettings.ItemClick += ManageSystemSettings_ItemClick;
            manageSystemSettings.Caption = TS.Translate("Manage Settings");
            manageSystemSettings.Description = TS.Translate("Modify the details of the current system");
            manageSystemSettings.ImageOptions.SvgImage = RibbonImages.DBEdit_ManageSystemSettings;
            this.m_applicationMenu.ItemLinks.Add(manageSystemSettings);
            this.m_toggleableBarItems.Add(manageSystemSettings);

        }

        /// <summary>
        /// Starts the status update on a pool thread so the connection and database reads do not
        /// block the UI thread.
        /// </summary>
        private void StartStatusCaptionUpdate()
        {
            Task t = new Task(UpdateStatusCaptions);
            t.Start();
        }

        /// <summary>
        /// Reads the session values and the installer details off the UI thread, then uses
        /// BeginInvoke to set the captions on the UI thread. The operator's display name falls back
        /// to UserName when Name is empty.
        /// </summary>
        private void UpdateStatusCaptions()
        {
            EndPoint remoteEndPoint = ClientSession.Current.CurrentConnection.RemoteEndPoint;
            Operator op = ClientSession.Current.CurrentOperator;
            string operatorName = op.Name.Length > 0 ? op.Name : op.UserName;
            InstallerSystemDetails installerDetails = null;
            if (m_isInstallerMode)
                installerDetails = ClientSession.Current.DataServices.CreateQuery<InstallerSystemDetails>().FirstResult();

            this.BeginInvoke(new System.Action(() =>
            {
                this.lblLoginStatus.Caption = TS.TranslateFS("Logged In as {0} (Connected to {1})", operatorName, remoteEndPoint);
                this.lblVersionInfo.Caption = TS.TranslateFS("Integriti - {0} - Client Version: {1}",
                    EnumDescriptionTypeConverter.GetEnumDescription(global::App.Mqtt.LicenseExtensions.GetProductType(ClientSession.Current.SoftwareLicenseInfo)),
                    Misc.GetApplicationVersionString());
                if (m_isInstallerMode)
                    this.lblInstallerData.Caption = this.GetSystemDetailsString(installerDetails);
            }));
        }

        /// <summary>
        /// CreateInstance must run before Instance is read. After that, the site edit item is bound
        /// to the loaded navigation tree that the filter buttons act on.
        /// </summary>
        private void SetupSiteTree()
        {
            NavigationState.CreateInstance(this);
            this.m_siteBLL = NavigationState.Instance;
            this.m_siteBLL.LoadNavigation();
            this.m_siteBLL.BindToolbarItem(this.barItemSiteEdit);
        }

        /// <summary>
        /// Creates the docking singleton from this form's dock manager, tabbed view and ribbon,
        /// then loads the operator's layout set. It also subscribes to server notifications, whose
        /// handlers move themselves onto the UI thread.
        /// </summary>
        private void SetupLayout()
        {
            ReviewDockingLayout.Initialize(this.m_dockManager, this.tabbedView, this, this.ribbon);
            this.m_dockingLayout = ReviewDockingLayout.Instance;

            this.LoadLayoutSet();

            ClientSession.Current.Services.NotificationServices.NotificationReceived += NotificationService_ReceivedNotification;
            ClientSession.Current.Services.NotificationServices.ClientControlCommandReceived += NotificationService_ClientCommandReceived;
        }

        /// <summary>
        /// A failure here is logged as a warning and startup continues without integrations.
        /// </summary>
        private void InitializeIntegrations()
        {
            try
            {
                IntegrationManager.InitializeIntegrationManager();
            }
            catch (Exception onException)
            {
                Log.WriteException(LogLevel.Warning, onException, "Error initialising integration manager: Integrations may not function as expected.");
            }
        }

        /// <summary>
        /// The server selects the layout set for the current operator; later layout loads read
        /// LayoutContext for it.
        /// </summary>
        private void LoadLayoutSet()
        {
            LayoutContext.LayoutSetStore.CurrentLayoutSetID = ClientSession.Current.Services.UtilityServices.GetLayoutSetForOperator(ClientSession.Current.CurrentOperator);
        }

        /// <summary>
        /// Picks the startup layout in order of precedence. The operator's own preferred layout
        /// comes first, then the operator type's preferred layout. Without CanUsePersonalLayouts
        /// the docking layout is reset to its default. Otherwise the operator's default personal
        /// layout for this application type is used, and one is created on first use.
        /// </summary>
        private void LoadPreferredLayout()
        {
            Layout layout = ClientSession.Current.CurrentOperator.PreferredLayoutSystemDesigner;
            if (layout == null && ClientSession.Current.CurrentOperator.OperatorType != null)
            {
                layout = ClientSession.Current.CurrentOperator.OperatorType.PreferredLayoutSystemDesigner;
            }
            if (layout != null)
            {
                this.ApplyLayout(layout, false);
                return;
            }

            if (!ClientSession.Current.Permissions.IsFeaturePermitted(fp => fp.CanUsePersonalLayouts))
            {
                ReviewDockingLayout.Instance.ResetLayout();
                return;
            }

            List<PersonalLayout> layouts = ClientSession.Current.DataServices.CreateQuery<PersonalLayout>().Where(Filter.And(Filter.Equal("Operator", ClientSession.Current.CurrentOperator), Filter.Equal("ApplicationType", ClientSession.Current.ApplicationType))).List();
            // On first use, a personal layout named "Default" is created and saved before it is
            // applied, so the next start finds it in the query.
            if (layouts.Count == 0)
            {
                PersonalLayout layout1 = new PersonalLayout()
                {
                    Operator = ClientSession.Current.CurrentOperator,
                    IsDefaultLayout = true,
                    UpdateOnExit = true,
                    Name = "Default",
                    ApplicationType = ClientSession.Current.ApplicationType
                };
                layout = layout1;

                ClientSession.Current.DataServices.SaveEntity(layout);
            }
            else
                layout = layouts.FirstOrDefault(item => item.IsDefaultLayout == true);

            this.ApplyLayout(layout, false);
        }

        /// <summary>
        /// Re-adds the site selector and the three filter buttons to the quick access toolbar when
        /// a layout has removed them, matching by item Id. For example, if only the site selector
        /// remains, the three filter buttons are appended. Nothing happens when the ribbon or its
        /// toolbar collection is null.
        /// </summary>
        private void RestoreQuickToolbarItems()
        {
            RibbonQuickToolbarItemLinkCollection quickToolbarLinks = Ribbon?.QuickToolbarItemLinks;
            List<BarItem> siteItems = new List<BarItem>() { barItemSiteEdit, barBtnUnfiltered, barBtnFilterToSite, barBtnFilterToSubsites };
            if (quickToolbarLinks == null)
                return;

            foreach (BarItem item in siteItems.Where(i => quickToolbarLinks.FirstOrDefault(link => link.Item.Id == i.Id) == null))
            {
                quickToolbarLinks.Add(item);
            }
        }

        /// <summary>
        /// Sends the theme to the server first so it is stored together with the personal layout
        /// saved on exit.
        /// </summary>
        private void SaveCurrentLayout()
        {
            this.UpdateOperatorTheme();
            m_dockingLayout.SavePersonalLayoutOnExit(false);
        }

        /// <summary>
        /// The System Settings button has no ItemClick handler in the designer code; its action
        /// travels on the Tag as a PermissionCommand that pairs CanAdministerServers with
        /// OpenSystemSettings.
        /// </summary>
        private void SetupCommandTags()
        {
            this.btnSystemSettings.Tag = new PermissionCommand(fp => fp.CanAdministerServers, OpenSystemSettings);
        }

        /// <summary>
        /// Calls the dock manager's non-public SetRedraw by reflection; false stops repainting and
        /// true resumes it. If the method is not found, only the form refresh happens.
        /// </summary>
        private void SuspendRedraw(bool redraw)
        {
            MethodInfo setRedraw = m_dockManager.GetType().GetMethod("SetRedraw", BindingFlags.Instance | BindingFlags.NonPublic);
            if (setRedraw != null)
                setRedraw.Invoke(m_dockManager, new object[] { this, redraw });
            this.Refresh();
        }

        /// <summary>
        /// Work out which items within this form have a controlling Integriti permission
        /// </summary>
        private void ValidateAgainstIntegritiPermissions()
        {
            // The theme pickers are enabled only with CanCustomiseTheme. The operator's saved skin
            // and palette are used only when that permission is held and a skin name is stored.
            // Otherwise the operator type's default skin is used with no palette. For example, a
            // saved skin without the permission gives the type default.
            bool canSetTheme = ClientSession.Current.Permissions.IsFeaturePermitted(pc => pc.CanCustomiseTheme);
            this.m_applicationTheme.Enabled = this.m_applicationThemePalette.Enabled = canSetTheme;
            
            var themeName = ClientSession.Current.CurrentOperator.Theme;
            var themePalette = ClientSession.Current.CurrentOperator.ThemePaletteName;
            if (string.IsNullOrEmpty(themeName) || !canSetTheme)
            {
                themeName = ClientSession.Current.CurrentOperator.OperatorType?.DefaultThemeName;
                themePalette = null;
            }

            this.defaultLookAndFeel.LookAndFeel.SetSkinStyle(themeName, themePalette);
        }

        /// <summary>
        /// Stores the active skin and SVG palette on the current operator. A server failure is
        /// ignored so the layout action that called this still proceeds.
        /// </summary>
        private void UpdateOperatorTheme()
        {
            try
            {
                ClientSession.Current.Services.OperatorAdmin.UpdateCurrentOperatorTheme(
                    this.defaultLookAndFeel.LookAndFeel.SkinName, 
                    this.defaultLookAndFeel.LookAndFeel.ActiveSvgPaletteName);
            }
            catch
            { }
        }

        /// <summary>
        /// Any result other than OK from the two-factor prompt shuts the session down and closes
        /// the main form.
        /// </summary>
        private void EnrollTwoFactor()
        {
            using (XtraForm form = TwoFactorAuthHelper.ShowTwoFactorPrompt(ClientSession.Current.CurrentOperator))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    this.ShutDownTheApplication();
                    Close();
                }
            }
        }

        /// <summary>
        /// Returns false when the system's two-factor mode is None or the applicable policy does
        /// not enforce it. When the policy enforces it, returns true unless the operator is
        /// enrolled; missing two-factor data counts as not enrolled.
        /// </summary>
        private bool IsTwoFactorEnrollmentRequired()
        {
            SystemSettings settings = ClientSession.Current.DataServices.CreateQuery<SystemSettings>().FirstResult();
            if (settings.TwoFactorAuthMode == TwoFactorAuthMode.None)
                return false;

            Operator op = ClientSession.Current.CurrentOperator;
            SecurityPolicy policy = LoginParameters.DetermineRelevantSecurityPolicy(settings, op.OperatorType);
            if (policy != null && policy.Enforce2FA)
                return !(op.TwoFactorAuthData?.Enrolled ?? false);

            return false;
        }

        /// <summary>
        /// The guard makes this run once even when Quit and FormClosing both call it. The monitors,
        /// integrations and service watcher are stopped first.
        /// </summary>
        private void ShutDownTheApplication()
        {
            if (this.m_applicationIsCurrentlyClosing)
                return;

            this.m_applicationIsCurrentlyClosing = true;

            m_sessionMonitor.StopTimer();
            m_alertMonitor.StopMonitoring();
            IntegrationManager.Instance.Shutdown();
            m_serviceStatusMonitor.Dispose();

            // Without a connection the layout cannot be saved and logout cannot be sent, so the
            // process exits straight away.
            if (!ClientSession.Current.IsConnected)
            {
                Application.Exit();
                return;
            }

            // The layout is saved before the panels close, so it records the panels that were
            // open. Owned forms are then closed and the server logout is sent last.
            this.SaveCurrentLayout();
            m_dockingLayout.CloseAllPanels();

            foreach (Form form in this.OwnedForms)
                form.Close();

            ClientSession.Current.Services.OperatorAdmin.Logout();
        }

        /// <summary>
        /// Returns an empty caption when no installer system details exist.
        /// </summary>
        private string GetSystemDetailsString(InstallerSystemDetails installerSystemDetails)
        {
            if (installerSystemDetails == null)
                return "";

            return TS.TranslateFS("Installer System Name: {0}, Client Code: {1}", installerSystemDetails.SystemName, installerSystemDetails.ClientCode);
        }

        /// <summary>
        /// Yes returns true only if the save succeeded, No returns true, and Cancel returns false.
        /// For example, Yes followed by cancelling the Save As dialog returns false, so the exit is
        /// abandoned.
        /// </summary>
        private bool SaveBeforeExit()
        {
            InstallerSystemDetails details = ClientSession.Current.DataServices.CreateQuery<InstallerSystemDetails>().FirstResult();
            DialogResult result = XtraMessageBox.Show(TS.Translate("Do you want to save this Integriti System?"), TS.Translate("Save System"), MessageBoxButtons.YesNoCancel);

            return (result != DialogResult.Yes || this.SaveFile()) && result != DialogResult.Cancel;
        }

        /// <summary>
        /// An Abort result from the password dialog ends the session. Passing expired true is how
        /// frmMain_Shown forces the change.
        /// </summary>
        private void ChangePassword(bool expired = false)
        {
            using (ChangePasswordForm f = new ChangePasswordForm(expired))
            {
                if (f.ShowDialog() == DialogResult.Abort)
                {
                    this.ShutDownTheApplication();
                    Close();
                }
            }
        }

        /// <summary>
        /// The logout form decides how to present or apply the server's logout command.
        /// </summary>
        private void PerformLogoutCommand(ClientControlLogoutCommand command)
        {
            m_logoutForm.HandleLogoutCommand(command);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs once the window is visible. It sets ribbon visibility, starts service and alert
        /// monitoring, and fills the status captions in the background. It then runs the
        /// activation, password, two-factor and site keyword checks in that order.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            ActionHelpers.UpdateRibbonVisibility(Ribbon);
            m_serviceStatusMonitor.StartAll();
            this.StartStatusCaptionUpdate();
            ClientSession.Current.Services.AlertServices.CreateAlertChangedQuery();
            m_alertMonitor.StartMonitoring();

            LicenseKeyInfo activationKey = ClientSession.Current.SoftwareLicenseInfo.LicenseKeys.Where(key => key.Description.Equals("Server Activation")).FirstOrDefault();
            if (activationKey != null)
            {
                // TimeSpan.Days truncates toward zero, so 30.9 days remaining is shown as 30. The
                // warning appears for anything under 31 days.
                TimeSpan remaining = activationKey.ExpiryDate - DateTime.UtcNow;
                if (remaining < TimeSpan.FromDays(31))
                    XtraMessageBox.Show(string.Format("Your activation will expire in {0} days.", remaining.Days), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            Operator currentOperator = ClientSession.Current.CurrentOperator;
            // A forced password change applies only to built-in authentication, and the Change
            // Password button is enabled on the same condition.
            if (currentOperator.PasswordExpired && currentOperator.AuthenticationMode == AuthenticationMode.BuiltIn)
                this.ChangePassword(true);

            if (this.IsTwoFactorEnrollmentRequired())
                this.EnrollTwoFactor();

            this.btnChangePassword.Enabled = ClientSession.Current.CurrentOperator.AuthenticationMode == AuthenticationMode.BuiltIn;

            // Expiry is the last-set time plus AutomaticExpiryDays, minus now. For example, with
            // 90 days and a password set 80 days ago the result is 9 or 10 depending on the time
            // of day, which triggers the warning. Without a policy, or with 0 expiry days, it
            // stays -1 and no warning appears.
            SecurityPolicy policy = LoginParameters.DetermineRelevantSecurityPolicy(ClientSession.Current.DataServices.CreateQuery<SystemSettings>().FirstResult(), ClientSession.Current.CurrentOperator.OperatorType);
            int daysUntilPasswordExpiry = -1;
            if (policy != null && policy.AutomaticExpiryDays > 0)
                daysUntilPasswordExpiry = (ClientSession.Current.CurrentOperator.DateTimePasswordLastSet.AddDays(policy.AutomaticExpiryDays) - DateTimeOffset.Now).Days;

            if (daysUntilPasswordExpiry >= 0 && daysUntilPasswordExpiry < 14)
                XtraMessageBox.Show(string.Format("Your password will expire in {0} days.", daysUntilPasswordExpiry), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            // Opens the site keyword dialog modally, with no keyword preselected, when it reports
            // that it needs to run.
            if (SiteKeywordForm.NeedsToRun())
            {
                SiteKeywordForm siteSelection = new SiteKeywordForm((SiteKeyword)null);
                siteSelection.ShowDialog();
            }
        }

        /// <summary>
        /// An already-cancelled close is left alone. In installer mode with a live connection, the
        /// save prompt appears only if shutdown has not begun, because Quit and Log Out have
        /// already asked. Cancelling the prompt keeps the form open.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.Cancel)
                return;

            if (m_isInstallerMode && !m_applicationIsCurrentlyClosing && ClientSession.Current.IsConnected && !this.SaveBeforeExit())
            {
                e.Cancel = true;
                return;
            }

            this.ShutDownTheApplication();
        }

        private void barBtnGenerateSupportData_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActionHelpers.ExportSupportDataPackage();
        }

        #region Menu Item Handlers
        private void BarSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            SaveFile();
        }

        private void SaveAs_ItemClick(object sender, ItemClickEventArgs e)
        {
            SaveFileAs();
        }

        /// <summary>
        /// Opens the system file dialog in manage mode with the current save path, then refreshes
        /// the installer caption from the possibly edited details.
        /// </summary>
        private void ManageSystemSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var form = new SystemFileDialog("Manage Settings", true, m_fileSaveLocation))
            {
                form.ShowDialog();

                this.lblInstallerData.Caption = this.GetSystemDetailsString(ClientSession.Current.DataServices.CreateQuery<InstallerSystemDetails>().Where((FilterExpression)null).FirstResult());
            }
        }

        /// <summary>
        /// Saves straight to the known path when it still exists; otherwise asks for a new one. The
        /// return value reports whether anything was saved.
        /// </summary>
        private bool SaveFile()
        {
            if (!File.Exists(m_fileSaveLocation))
                return SaveFileAs();

            SaveToFile(m_fileSaveLocation);
            return true;
        }

        /// <summary>
        /// The save location and the installer caption change only after the dialog returns OK and
        /// the backup call has run.
        /// </summary>
        private bool SaveFileAs()
        {
            using (var form = new SystemFileDialog("Save As...", false, ""))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    SaveToFile(form.FileName);
                    this.m_fileSaveLocation = form.FileName;

                    this.lblInstallerData.Caption = this.GetSystemDetailsString(ClientSession.Current.DataServices.CreateQuery<InstallerSystemDetails>().FirstResult());

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stamps the installer details with the highest row version and the target path before the
        /// backup, so the saved file records them. The backup properties fall back to empty strings
        /// when the details or the operator are missing.
        /// </summary>
        private void SaveToFile(string fileName)
        {
            InstallerSystemDetails details = ClientSession.Current.DataServices.CreateQuery<InstallerSystemDetails>().FirstResult();
            Operator op = ClientSession.Current.CurrentOperator;

            if (details != null)
            {
                details.KnownRowVersion = ClientSession.Current.Services.UtilityServices.GetMaxRowVersion();

                details.LastSavePath = fileName;
                ClientSession.Current.DataServices.SaveEntity(details);
            }

            string systemName = "";
            string systemNotes = "";
            string clientCode = "";
            string operatorName = "";

            if (details != null)
            {
                systemName = details.SystemName;
                systemNotes = details.SystemNotes;
                clientCode = details.ClientCode;
            }

            if (op != null)
            {
                operatorName = op.Name;
            }

            try
            {
                using (var loader = new WaitFormScope(TS.Translate("Saving System"), TS.Translate("Saving changes to the system, please wait...")))
                {
                    ClientSession.Current.Services.UtilityServices.BackupDatabase(fileName, "", "", FeatureFlags.AddBackupExtendedProperties(systemName, clientCode, systemNotes, operatorName));
                }
            }
            catch (Exception err)
            {
                // Up to two levels of inner exception messages are added below the main error
                // text.
                string message = TS.Translate("Error occured while backing up database. Exception was:\n\n") + err.Message;
                if (err.InnerException != null)
                {
                    message += "\n\n" + err.InnerException.Message;
                    if (err.InnerException.InnerException != null)
                        message += "\n\n" + err.InnerException.InnerException.Message;
                }

                XtraMessageBox.Show(message);
            }
        }

        #endregion


        /// <summary>
        /// Raised on a non-UI thread, so the handler re-posts itself through BeginInvoke. Alerts go
        /// to one reusable viewer that keeps appending messages; any other notification type shows
        /// a message box with Detail as the text and Message as the title.
        /// </summary>
        private void NotificationService_ReceivedNotification(object sender, NotificationEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<NotificationEventArgs>(NotificationService_ReceivedNotification), sender, e);
                return;
            }

            if (e.Type == NotificationTypes.Alert)
            {
                if (m_alertViewer == null)
                {
                    m_alertViewer = new NotificationForm();
                    m_alertViewer.FormClosed += SmallAlertViewer_FormClosed;
                }
                else
                    m_alertViewer.BringToFront();

                m_alertViewer.Show();
                m_alertViewer.AppendText(e.Message);
            }
            else
                XtraMessageBox.Show(e.Detail, e.Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Commands not addressed to this client's connection id are dropped on the receiving
        /// thread, before any marshalling. Of the command types, only logout commands are acted on.
        /// </summary>
        private void NotificationService_ClientCommandReceived(object sender, ClientControlCommandEventArgs e)
        {
            if (e.Command.ToClientIds == null || !e.Command.ToClientIds.Contains(ClientSession.Current.ClientConnectionId))
                return;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<ClientControlCommandEventArgs>(NotificationService_ClientCommandReceived), sender, e);
                return;
            }

            if (typeof(IXLAVO.Integriti.DbObjects.Messages.ClientControlLogoutCommand).IsAssignableFrom(e.Command.GetType()))
            {
                this.PerformLogoutCommand(e.Command as IXLAVO.Integriti.DbObjects.Messages.ClientControlLogoutCommand);
                return;
            }
        }

        private void HandleShowLogViewer_Click(object sender, ItemClickEventArgs e)
        {
            IXLAVO.Integriti.Client.Util.LaunchLogViewer();
        }

        /// <summary>
        /// The help folder is resolved against the current working directory; if it fails to open,
        /// the error is shown instead of thrown.
        /// </summary>
        private void HandleShowHelpFolder_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                Process.Start(Path.Combine(Directory.GetCurrentDirectory(), "doc/"));
            }
            catch(Exception onException)
            {
                XtraMessageBox.Show(TS.TranslateFS("Unable to open the Help document folder.\r\n\r\n{0}",onException.Message), TS.Translate("Unable to open document folder"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void barBtnChangePassword_ItemClick(object sender, ItemClickEventArgs e)
        {
            ChangePassword(false);
        }

        /// <summary>
        /// Installer mode asks about saving first, and cancelling stops the logout. The process
        /// restarts to return to login.
        /// </summary>
        private void barBtnLogOut_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_isInstallerMode && !this.SaveBeforeExit())
                return;

            this.ShutDownTheApplication();
            Application.Restart();
        }

        /// <summary>
        /// Shutdown sets the closing flag, so the FormClosing raised by Close does not ask to save
        /// again.
        /// </summary>
        private void barBtnQuit_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_isInstallerMode && !this.SaveBeforeExit())
                return;

            this.ShutDownTheApplication();
            Close();
        }

        /// <summary>
        /// Stops a panel drag before it starts when the operator lacks CanChangeDockLayouts.
        /// </summary>
        private void m_dockManager_StartDocking(object sender, DockPanelCancelEventArgs e)
        {
            if (!ClientSession.Current.Permissions.IsFeaturePermitted(fp => fp.CanChangeDockLayouts))
                e.Cancel = true;
        }

        /// <summary>
        /// Ribbon items whose Tag is an EntityTarget run that target; other items are left to their
        /// own handlers.
        /// </summary>
        private void ribbon_ItemClick(object sender, ItemClickEventArgs e)
        {
            EntityTarget command = e.Item.Tag as EntityTarget;
            if (command != null)
            {
                command.Execute();
                return;
            }
        }

        private void btnSystemWarnings_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReviewDockingLayout.Instance.OpenSystemWarningPanel(true);
        }

        /// <summary>
        /// The activator is the status button link that opened the dropdown. Storing it on Start
        /// and Stop lets their press handlers know which service to act on.
        /// </summary>
        private void PopupMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            var activator = ((PopupMenu)sender).Activator;
            
            btnStartService.Tag = activator;
            btnStopService.Tag  = activator;
        }

        /// <summary>
        /// Update the current status of the service
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void serviceControllerBLL_ServiceStatusUpdated(object sender, ServiceStatusEventArgs e)
        {
            // Moves itself onto the UI thread. e.Tag is expected to be the status button passed at
            // registration, and other tags are ignored.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<ServiceStatusEventArgs>(serviceControllerBLL_ServiceStatusUpdated), sender, e);
                return;
            }

            var barItem = e.Tag as BarButtonItem;

            if (barItem == null)
                return;

            // A service that is not installed keeps its button hidden.
            if (e.ServiceStatus == HostedService.ServiceState.NotFound)
            {
                barItem.Visibility = BarItemVisibility.Never;
                return;
            }

            // The caption joins the service name and the state's description with a hyphen, and
            // the button is made visible once a real state is known.
            barItem.Caption = string.Format("{0}-{1}", e.ServiceName, IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(e.ServiceStatus));
            barItem.ImageOptions.SvgImage = e.StatusImage;
            barItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
        }

        /// <summary>
        /// Only the controller and application status buttons get Start and Stop in the right-click
        /// menu. Stop is inserted before the first existing entry and Start before Stop, giving
        /// Start, Stop, then the original items. The original first item starts a new group.
        /// </summary>
        private void ribbon_ShowCustomizationMenu(object sender, DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventArgs e)
        {
            if (e.Link == null || e.Link.Item == null)
                return;

            if (e.Link.Item.Equals(this.btnControllerServerStatus) || e.Link.Item.Equals(this.btnAppServerStatus))
            {
                // Apply a tag on our context menu items...
                this.btnStartService.Tag = e.Link;
                this.btnStopService.Tag  = e.Link;

                e.CustomizationMenu.ItemLinks[0].BeginGroup = true;
                e.CustomizationMenu.CloseUp += ServerCombinedStatus_CloseUp;
                var customStop = e.CustomizationMenu.InsertItem(e.CustomizationMenu.ItemLinks[0], this.btnStopService);
                e.CustomizationMenu.InsertItem(customStop, this.btnStartService);
            }
        }

        /// <summary>
        /// Removes the temporarily added Start and Stop links, walking backwards so that RemoveAt
        /// does not shift unvisited indexes. It then unsubscribes so the handler does not stack up
        /// on the next menu.
        /// </summary>
        void ServerCombinedStatus_CloseUp(object sender, EventArgs e)
        {
            PopupMenu parentMenu = sender as PopupMenu;

            for (int i = parentMenu.ItemLinks.Count - 1; i >= 0; i--)
            {
                BarItemLink itemLink = parentMenu.ItemLinks[i];
                if ( itemLink.Item.Equals(this.btnStartService) || itemLink.Item.Equals(this.btnStopService))
                    parentMenu.ItemLinks.RemoveAt(i);
            }

            parentMenu.CloseUp -= ServerCombinedStatus_CloseUp;
        }

        /// <summary>
        /// The target service is the item of the link stored on the button's Tag. The press is
        /// ignored when no link was stored.
        /// </summary>
        private void btnStartService_ItemPress(object sender, ItemClickEventArgs e)
        {
            BarItemLink barItemLink = e.Item.Tag as BarItemLink;
            if (barItemLink == null || barItemLink.Item == null)
                return;

            this.m_serviceStatusMonitor.StartService(barItemLink.Item);
        }

        private void btnStopService_ItemPress(object sender, ItemClickEventArgs e)
        {
            BarItemLink barItemLink = e.Item.Tag as BarItemLink;
            if (barItemLink == null || barItemLink.Item == null)
                return;

            this.m_serviceStatusMonitor.StopService(barItemLink.Item);
        }

        /// <summary>
        /// A true bool in the site edit's Tag forces the Unfiltered mode. Otherwise the current
        /// check-group mode is reapplied to the new site: unfiltered is (false, false), site is
        /// (true, false) and sub-sites is (true, true).
        /// </summary>
        private void barBtnSiteChanged(object sender, EventArgs e)
        {
            if (this.barItemSiteEdit.Tag is bool && (bool)this.barItemSiteEdit.Tag)
            {
                this.barBtnUnfiltered.Down = true;
                NavigationState.Instance.UpdateItemVisibility(false, false);
            }
            else if (this.barBtnUnfiltered.Down)
            {
                NavigationState.Instance.UpdateItemVisibility(false, false);
            }
            else if (this.barBtnFilterToSite.Down)
            {
                NavigationState.Instance.UpdateItemVisibility(true, false);
            }
            else if (this.barBtnFilterToSubsites.Down)
            {
                NavigationState.Instance.UpdateItemVisibility(true, true);
            }
        }

        void SmallAlertViewer_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_alertViewer = null;
        }

        /// <summary>
        /// The three filter buttons share check group 1, so exactly one stays Down, and each passes
        /// its own pair to UpdateItemVisibility.
        /// </summary>
        private void barBtnUnfilterTreeNodes_ItemClick(object sender, ItemClickEventArgs e)
        {
            NavigationState.Instance.UpdateItemVisibility(false, false);
        }

        private void barBtnFilterToSites_ItemClick(object sender, ItemClickEventArgs e)
        {
            NavigationState.Instance.UpdateItemVisibility(true, false);
        }

        private void barBtnFilterToSubsites_ItemClick(object sender, ItemClickEventArgs e)
        {
            NavigationState.Instance.UpdateItemVisibility(true, true);
        }

        #endregion

        #region Disposables

        /// <summary>
        /// Disposes the designer container, which holds the menus, look-and-feel, dock manager and
        /// document manager created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        /// The status buttons start hidden and share the Start/Stop dropdown, and Unfiltered starts
        /// Down in the filter check group. The form is a maximized MDI container whose tabbed
        /// document manager hosts the child windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.m_applicationMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.barHeaderItem1 = new DevExpress.XtraBars.BarHeaderItem();
            this.m_applicationTheme = new DevExpress.XtraBars.SkinDropDownButtonItem();
            this.m_applicationThemePalette = new DevExpress.XtraBars.SkinPaletteDropDownButtonItem();
            this.btnChangePassword = new DevExpress.XtraBars.BarButtonItem();
            this.btnSystemSettings = new DevExpress.XtraBars.BarButtonItem();
            this.btnGenerateSupportData = new DevExpress.XtraBars.BarButtonItem();
            this.btnLogOut = new DevExpress.XtraBars.BarButtonItem();
            this.btnQuit = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowLogViewer = new DevExpress.XtraBars.BarButtonItem();
            this.lblLoginStatus = new DevExpress.XtraBars.BarStaticItem();
            this.lblVersionInfo = new DevExpress.XtraBars.BarButtonItem();
            this.btnAppServerStatus = new DevExpress.XtraBars.BarButtonItem();
            this.m_menuServiceControl = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnStartService = new DevExpress.XtraBars.BarButtonItem();
            this.btnStopService = new DevExpress.XtraBars.BarButtonItem();
            this.btnCCTV32ServerStatus = new DevExpress.XtraBars.BarButtonItem();
            this.btnControllerServerStatus = new DevExpress.XtraBars.BarButtonItem();
            this.lblInstallerData = new DevExpress.XtraBars.BarStaticItem();
            this.btnHelpFolder = new DevExpress.XtraBars.BarButtonItem();
            this.btnCCTV64ServerStatus = new DevExpress.XtraBars.BarButtonItem();
            this.barItemSiteEdit = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSiteTree = new DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit();
            this.m_navBarTreeLookupEdit = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.barBtnUnfiltered = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnFilterToSite = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnFilterToSubsites = new DevExpress.XtraBars.BarButtonItem();
            this.btnSystemWarnings = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.m_dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.m_documentManager = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.tabbedView = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_applicationMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_menuServiceControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSiteTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_navBarTreeLookupEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dockManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_documentManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonDropDownControl = this.m_applicationMenu;
            this.ribbon.ApplicationButtonText = null;
            this.ribbon.AutoSizeItems = true;
            this.ribbon.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("System", new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412"))});
            this.ribbon.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(39, 37, 39, 37);
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem,
            this.ribbon.SearchEditItem,
            this.btnChangePassword,
            this.btnLogOut,
            this.btnQuit,
            this.btnShowLogViewer,
            this.lblLoginStatus,
            this.lblVersionInfo,
            this.btnAppServerStatus,
            this.btnCCTV32ServerStatus,
            this.btnControllerServerStatus,
            this.btnStartService,
            this.btnStopService,
            this.lblInstallerData,
            this.btnSystemSettings,
            this.btnHelpFolder,
            this.btnCCTV64ServerStatus,
            this.barItemSiteEdit,
            this.barBtnUnfiltered,
            this.barBtnFilterToSite,
            this.barBtnFilterToSubsites,
            this.m_applicationTheme,
            this.m_applicationThemePalette,
            this.barHeaderItem1,
            this.btnGenerateSupportData,
            this.btnSystemWarnings});
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.ribbon.MaxItemId = 211;
            this.ribbon.Name = "ribbon";
            this.ribbon.OptionsMenuMinWidth = 424;
            this.ribbon.PageHeaderItemLinks.Add(this.btnAppServerStatus);
            this.ribbon.PageHeaderItemLinks.Add(this.btnControllerServerStatus);
            this.ribbon.PageHeaderItemLinks.Add(this.btnCCTV64ServerStatus);
            this.ribbon.PageHeaderItemLinks.Add(this.btnCCTV32ServerStatus);
            this.ribbon.PageHeaderItemLinks.Add(this.btnShowLogViewer, true);
            this.ribbon.PageHeaderItemLinks.Add(this.btnHelpFolder);
            this.ribbon.QuickToolbarItemLinks.Add(this.barItemSiteEdit);
            this.ribbon.QuickToolbarItemLinks.Add(this.barBtnUnfiltered);
            this.ribbon.QuickToolbarItemLinks.Add(this.barBtnFilterToSite);
            this.ribbon.QuickToolbarItemLinks.Add(this.barBtnFilterToSubsites);
            this.ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSiteTree});
            this.ribbon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbon.SearchItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Q));
            this.ribbon.ShowPageHeadersInFormCaption = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowQatLocationSelector = false;
            this.ribbon.ShowSearchItem = true;
            this.ribbon.Size = new System.Drawing.Size(2018, 86);
            this.ribbon.StatusBar = this.ribbonStatusBar;
            this.ribbon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ribbon_ItemClick);
            this.ribbon.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.ribbon_ShowCustomizationMenu);
            // 
            // m_applicationMenu
            // 
            this.m_applicationMenu.ItemLinks.Add(this.barHeaderItem1);
            this.m_applicationMenu.ItemLinks.Add(this.m_applicationTheme);
            this.m_applicationMenu.ItemLinks.Add(this.m_applicationThemePalette);
            this.m_applicationMenu.ItemLinks.Add(this.btnChangePassword, true);
            this.m_applicationMenu.ItemLinks.Add(this.btnSystemSettings);
            this.m_applicationMenu.ItemLinks.Add(this.btnGenerateSupportData);
            this.m_applicationMenu.Name = "m_applicationMenu";
            this.m_applicationMenu.Ribbon = this.ribbon;
            // 
            // barHeaderItem1
            // 
            this.barHeaderItem1.Caption = TS.Translate("Theme");
            this.barHeaderItem1.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.barHeaderItem1.Id = 206;
            this.barHeaderItem1.Name = "barHeaderItem1";
            // 
            // m_applicationTheme
            // 
            this.m_applicationTheme.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.m_applicationTheme.Id = 204;
            this.m_applicationTheme.Name = "m_applicationTheme";
            // 
            // m_applicationThemePalette
            // 
            this.m_applicationThemePalette.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.m_applicationThemePalette.Id = 205;
            this.m_applicationThemePalette.Name = "m_applicationThemePalette";
            // 
            // btnChangePassword
            // 
            this.btnChangePassword.Caption = TS.Translate("Change Password");
            this.btnChangePassword.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnChangePassword.Description = TS.Translate("Change the password of the current operator");
            this.btnChangePassword.Id = 23;
            this.btnChangePassword.ImageOptions.SvgImage = RibbonImages.DBEdit_Password;
            this.btnChangePassword.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            this.btnChangePassword.Name = "btnChangePassword";
            this.btnChangePassword.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnChangePassword_ItemClick);
            // 
            // btnSystemSettings
            // 
            this.btnSystemSettings.Caption = TS.Translate("System Settings...");
            this.btnSystemSettings.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnSystemSettings.Id = 165;
            this.btnSystemSettings.ImageOptions.SvgImage = RibbonImages.DBEdit_SystemSettings;
            this.btnSystemSettings.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            this.btnSystemSettings.Name = "btnSystemSettings";
            // 
            // btnGenerateSupportData
            // 
            this.btnGenerateSupportData.Caption = TS.Translate("Generate Support Data");
            this.btnGenerateSupportData.Id = 208;
            this.btnGenerateSupportData.ImageOptions.SvgImage = RibbonImages.Icon_IRLogo;
            this.btnGenerateSupportData.Name = "btnGenerateSupportData";
            this.btnGenerateSupportData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnGenerateSupportData_ItemClick);
            // 
            // btnLogOut
            // 
            this.btnLogOut.Caption = TS.Translate("Log Out");
            this.btnLogOut.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnLogOut.Description = TS.Translate("Log Out of Integriti");
            this.btnLogOut.Id = 24;
            this.btnLogOut.ImageOptions.SvgImage = RibbonImages.DBEdit_LogOut;
            this.btnLogOut.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            this.btnLogOut.Name = "btnLogOut";
            this.btnLogOut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnLogOut_ItemClick);
            // 
            // btnQuit
            // 
            this.btnQuit.Caption = TS.Translate("Quit");
            this.btnQuit.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnQuit.Description = TS.Translate("Close the Application");
            this.btnQuit.Id = 25;
            this.btnQuit.ImageOptions.SvgImage = RibbonImages.DBEdit_Exit;
            this.btnQuit.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnQuit_ItemClick);
            // 
            // btnShowLogViewer
            // 
            this.btnShowLogViewer.Caption = TS.Translate("Show Log Viewer");
            this.btnShowLogViewer.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnShowLogViewer.Id = 62;
            this.btnShowLogViewer.ImageOptions.Image = RibbonImages.DBEdit_Log_Viewer_16x16;
            this.btnShowLogViewer.Name = "btnShowLogViewer";
            toolTipItem1.Text = TS.Translate("Show Log Viewer");
            superToolTip1.Items.Add(toolTipItem1);
            this.btnShowLogViewer.SuperTip = superToolTip1;
            this.btnShowLogViewer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.HandleShowLogViewer_Click);
            // 
            // lblLoginStatus
            // 
            this.lblLoginStatus.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.lblLoginStatus.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.lblLoginStatus.Id = 80;
            this.lblLoginStatus.Name = "lblLoginStatus";
            this.lblLoginStatus.VisibleInSearchMenu = false;
            // 
            // lblVersionInfo
            // 
            this.lblVersionInfo.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.lblVersionInfo.Id = 81;
            this.lblVersionInfo.Name = "lblVersionInfo";
            this.lblVersionInfo.VisibleInSearchMenu = false;
            // 
            // btnAppServerStatus
            // 
            this.btnAppServerStatus.ActAsDropDown = true;
            this.btnAppServerStatus.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnAppServerStatus.Caption = TS.Translate("Application Server Status");
            this.btnAppServerStatus.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnAppServerStatus.DropDownControl = this.m_menuServiceControl;
            this.btnAppServerStatus.Id = 85;
            this.btnAppServerStatus.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            this.btnAppServerStatus.Name = "btnAppServerStatus";
            this.btnAppServerStatus.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnAppServerStatus.VisibleInSearchMenu = false;
            // 
            // m_menuServiceControl
            // 
            this.m_menuServiceControl.ItemLinks.Add(this.btnStartService);
            this.m_menuServiceControl.ItemLinks.Add(this.btnStopService);
            this.m_menuServiceControl.Name = "m_menuServiceControl";
            this.m_menuServiceControl.Ribbon = this.ribbon;
            this.m_menuServiceControl.BeforePopup += new System.ComponentModel.CancelEventHandler(this.PopupMenu_BeforePopup);
            // 
            // btnStartService
            // 
            this.btnStartService.Caption = TS.Translate("Start");
            this.btnStartService.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnStartService.Id = 87;
            this.btnStartService.Name = "btnStartService";
            this.btnStartService.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInRuntime;
            this.btnStartService.VisibleInSearchMenu = false;
            this.btnStartService.ItemPress += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStartService_ItemPress);
            // 
            // btnStopService
            // 
            this.btnStopService.Caption = TS.Translate("Stop");
            this.btnStopService.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnStopService.Id = 88;
            this.btnStopService.Name = "btnStopService";
            this.btnStopService.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInRuntime;
            this.btnStopService.VisibleInSearchMenu = false;
            this.btnStopService.ItemPress += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStopService_ItemPress);
            // 
            // btnCCTV32ServerStatus
            // 
            this.btnCCTV32ServerStatus.ActAsDropDown = true;
            this.btnCCTV32ServerStatus.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnCCTV32ServerStatus.Caption = TS.Translate("CCTV 32bit Server Status");
            this.btnCCTV32ServerStatus.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnCCTV32ServerStatus.DropDownControl = this.m_menuServiceControl;
            this.btnCCTV32ServerStatus.Id = 127;
            this.btnCCTV32ServerStatus.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            this.btnCCTV32ServerStatus.Name = "btnCCTV32ServerStatus";
            this.btnCCTV32ServerStatus.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnCCTV32ServerStatus.VisibleInSearchMenu = false;
            // 
            // btnControllerServerStatus
            // 
            this.btnControllerServerStatus.ActAsDropDown = true;
            this.btnControllerServerStatus.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnControllerServerStatus.Caption = TS.Translate("Controller Server Status");
            this.btnControllerServerStatus.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnControllerServerStatus.DropDownControl = this.m_menuServiceControl;
            this.btnControllerServerStatus.Id = 86;
            this.btnControllerServerStatus.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            this.btnControllerServerStatus.Name = "btnControllerServerStatus";
            this.btnControllerServerStatus.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnControllerServerStatus.VisibleInSearchMenu = false;
            // 
            // lblInstallerData
            // 
            this.lblInstallerData.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.lblInstallerData.Id = 148;
            this.lblInstallerData.Name = "lblInstallerData";
            this.lblInstallerData.TextAlignment = System.Drawing.StringAlignment.Far;
            this.lblInstallerData.VisibleInSearchMenu = false;
            // 
            // btnHelpFolder
            // 
            this.btnHelpFolder.Caption = TS.Translate("Show Help Documents");
            this.btnHelpFolder.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnHelpFolder.Id = 166;
            this.btnHelpFolder.ImageOptions.Image = RibbonImages.DBEdit_Help_16x16;
            this.btnHelpFolder.ImageOptions.LargeImage = RibbonImages.DBEdit_Help_32x32;
            this.btnHelpFolder.Name = "btnHelpFolder";
            this.btnHelpFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.HandleShowHelpFolder_Click);
            // 
            // btnCCTV64ServerStatus
            // 
            this.btnCCTV64ServerStatus.ActAsDropDown = true;
            this.btnCCTV64ServerStatus.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnCCTV64ServerStatus.Caption = TS.Translate("CCTV 64bit Server Status");
            this.btnCCTV64ServerStatus.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.btnCCTV64ServerStatus.DropDownControl = this.m_menuServiceControl;
            this.btnCCTV64ServerStatus.Id = 187;
            this.btnCCTV64ServerStatus.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            this.btnCCTV64ServerStatus.Name = "btnCCTV64ServerStatus";
            this.btnCCTV64ServerStatus.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnCCTV64ServerStatus.VisibleInSearchMenu = false;
            // 
            // barItemSiteEdit
            // 
            this.barItemSiteEdit.Caption = TS.Translate("Current Site   ");
            this.barItemSiteEdit.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.barItemSiteEdit.Edit = this.repositoryItemSiteTree;
            this.barItemSiteEdit.EditWidth = 250;
            this.barItemSiteEdit.Id = 191;
            this.barItemSiteEdit.Name = "barItemSiteEdit";
            this.barItemSiteEdit.VisibleInSearchMenu = false;
            this.barItemSiteEdit.EditValueChanged += new System.EventHandler(this.barBtnSiteChanged);
            // 
            // repositoryItemSiteTree
            // 
            this.repositoryItemSiteTree.AutoHeight = false;
            this.repositoryItemSiteTree.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSiteTree.DisplayMember = "Name";
            this.repositoryItemSiteTree.KeyMember = "Key";
            this.repositoryItemSiteTree.Name = "repositoryItemSiteTree";
            this.repositoryItemSiteTree.NullText = "No Site Selected";
            this.repositoryItemSiteTree.TreeList = this.m_navBarTreeLookupEdit;
            // 
            // m_navBarTreeLookupEdit
            // 
            this.m_navBarTreeLookupEdit.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName});
            this.m_navBarTreeLookupEdit.KeyFieldName = "Key";
            this.m_navBarTreeLookupEdit.Location = new System.Drawing.Point(0, 0);
            this.m_navBarTreeLookupEdit.Name = "m_navBarTreeLookupEdit";
            this.m_navBarTreeLookupEdit.OptionsBehavior.PopulateServiceColumns = true;
            this.m_navBarTreeLookupEdit.OptionsView.ShowIndentAsRowStyle = true;
            this.m_navBarTreeLookupEdit.ParentFieldName = "ParentKey";
            this.m_navBarTreeLookupEdit.Size = new System.Drawing.Size(400, 200);
            this.m_navBarTreeLookupEdit.TabIndex = 0;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // barBtnUnfiltered
            // 
            this.barBtnUnfiltered.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnUnfiltered.Caption = TS.Translate("Unfiltered");
            this.barBtnUnfiltered.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.barBtnUnfiltered.Down = true;
            this.barBtnUnfiltered.GroupIndex = 1;
            this.barBtnUnfiltered.Id = 196;
            this.barBtnUnfiltered.ImageOptions.SvgImage = RibbonImages.FilterDisable;
            this.barBtnUnfiltered.Name = "barBtnUnfiltered";
            this.barBtnUnfiltered.VisibleInSearchMenu = false;
            this.barBtnUnfiltered.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnUnfilterTreeNodes_ItemClick);
            // 
            // barBtnFilterToSite
            // 
            this.barBtnFilterToSite.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnFilterToSite.Caption = TS.Translate("Filter to Site");
            this.barBtnFilterToSite.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.barBtnFilterToSite.GroupIndex = 1;
            this.barBtnFilterToSite.Id = 197;
            this.barBtnFilterToSite.ImageOptions.SvgImage = RibbonImages.FilterEnable;
            this.barBtnFilterToSite.Name = "barBtnFilterToSite";
            this.barBtnFilterToSite.VisibleInSearchMenu = false;
            this.barBtnFilterToSite.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnFilterToSites_ItemClick);
            // 
            // barBtnFilterToSubsites
            // 
            this.barBtnFilterToSubsites.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barBtnFilterToSubsites.Caption = TS.Translate("Filter to Sub-Sites");
            this.barBtnFilterToSubsites.CategoryGuid = new System.Guid("f674e387-60fa-4f4a-8b41-6103f4772412");
            this.barBtnFilterToSubsites.GroupIndex = 1;
            this.barBtnFilterToSubsites.Id = 198;
            this.barBtnFilterToSubsites.ImageOptions.SvgImage = RibbonImages.FilterSubItems;
            this.barBtnFilterToSubsites.Name = "barBtnFilterToSubsites";
            this.barBtnFilterToSubsites.VisibleInSearchMenu = false;
            this.barBtnFilterToSubsites.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnFilterToSubsites_ItemClick);
            // 
            // btnSystemWarnings
            // 
            this.btnSystemWarnings.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnSystemWarnings.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            this.btnSystemWarnings.Caption = TS.Translate("<backcolor=gold><color=black><b> System Warnings: 0 </b></color></backcolor>");
            this.btnSystemWarnings.Id = 210;
            this.btnSystemWarnings.ImageOptions.SvgImage = RibbonImages.DBEdit_Warning;
            this.btnSystemWarnings.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            this.btnSystemWarnings.Name = "btnSystemWarnings";
            this.btnSystemWarnings.VisibleInSearchMenu = false;
            this.btnSystemWarnings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSystemWarnings_ItemClick);
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.btnSystemWarnings);
            this.ribbonStatusBar.ItemLinks.Add(this.lblLoginStatus);
            this.ribbonStatusBar.ItemLinks.Add(this.lblVersionInfo);
            this.ribbonStatusBar.ItemLinks.Add(this.lblInstallerData);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 1015);
            this.ribbonStatusBar.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbon;
            this.ribbonStatusBar.Size = new System.Drawing.Size(2018, 36);
            // 
            // m_dockManager
            // 
            this.m_dockManager.AutoHideSpeed = 10000;
            this.m_dockManager.DockingOptions.HidePanelsImmediately = DevExpress.XtraBars.Docking.Helpers.HidePanelsImmediatelyMode.Always;
            this.m_dockManager.Form = this;
            this.m_dockManager.SerializationOptions.RestoreDockPanelsText = false;
            this.m_dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            this.m_dockManager.ValidateFloatFormChildrenOnDeactivate = false;
            this.m_dockManager.StartDocking += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(this.m_dockManager_StartDocking);
            // 
            // m_documentManager
            // 
            this.m_documentManager.MdiParent = this;
            this.m_documentManager.MenuManager = this.ribbon;
            this.m_documentManager.View = this.tabbedView;
            this.m_documentManager.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView});
            // 
            // tabbedView
            // 
            this.tabbedView.DocumentProperties.AllowPin = true;
            this.tabbedView.EnableFreeLayoutMode = DevExpress.Utils.DefaultBoolean.True;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2018, 1051);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbon);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmMain.IconOptions.Icon")));
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "frmMain";
            this.Ribbon = this.ribbon;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = TS.Translate("DorteVio Integriti System Designer");
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_applicationMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_menuServiceControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSiteTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_navBarTreeLookupEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dockManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_documentManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
