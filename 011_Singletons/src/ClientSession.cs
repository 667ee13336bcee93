/*
 * Holds the signed-in client's connection state as one process-wide instance that SetCurrent
 * stores and Current returns. Connect and ConnectFromCommandLine start a login through
 * AutoUpdateClient. Initialize is handed the established connection: it stores it, builds the
 * service proxies, loads the operator, permissions and licence, and raises ConnectionChanged.
 * Connect blocks on a static AutoResetEvent, which ConnectProgress sets when the login reports any
 * completed status. When the connection drops, Connection_Disconnected clears it. On a remote
 * disconnect it also shows a lost-connection screen and restarts the process, handing the
 * encrypted settings to the new process through the registry.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;

using IXLAVO.RPC;
using IXLAVO.Util;
using IXLAVO.Logging;
using IXLAVO.Integriti.DbObjects.Permissions;
using DevExpress.XtraSplashScreen;
namespace Singletons
{
    /// <summary>
    /// The context for the current user
    /// </summary>
    public partial class ClientSession
    {
        /// <summary>
        /// Singleton of the context class
        /// </summary>
        static ClientSession _Current;

        private EndPoint _ConnectedTo;
        /// <summary>
        /// Settings given to Initialize; SerializeSettings encrypts these for the restart path, so
        /// they must be set before a restart is attempted.
        /// </summary>
        private ClientSettings _ConnectionParameters;

        /// <summary>
        /// The type of application signed into integriti
        /// </summary>
        public ClientApplicationType ApplicationType { get; private set; }

        /// <summary>
        /// The guid that identifies this instance of the <see cref="ClientSession"/>
        /// </summary>
        public Guid ClientConnectionId { get; set; }
        /// <summary>
        /// Rebuilt from the machine fingerprint on every read; nothing is cached.
        /// </summary>
        public byte[] StructureBytes { get { return StructConverter.ToBytes(App.Mqtt.MachineFingerprint.BuildFingerprint()); } }


        /// <summary>
        /// The connection to the currently connected server node.
        /// </summary>
        public ClientRPCConnection CurrentConnection { get; private set; }

        /// <summary>
        /// Services provided by the system to the client gui
        /// </summary>
        public IXLAVO.Integriti.SharedTypes.ClientServices Services { get; private set; }

        /// <summary>
        /// Data services provided by the system to the client gui
        /// </summary>
        public DbObjectGetter DataServices { get; private set; }

        /// <summary>
        /// The current operator object for this context
        /// </summary>
        public Operator CurrentOperator { get; private set; }

        /// <summary>
        /// The current operator permission object for this context
        /// </summary>
        public OperatorPermissions Permissions { get; private set; }

        /// <summary>
        /// The current <see cref="IR.Integriti.SharedTypes.RPCInterfaces.SoftwareLicenseInfo"/> for this context
        /// </summary>
        public IXLAVO.Integriti.SharedTypes.RPCInterfaces.SoftwareLicenseInfo SoftwareLicenseInfo { get; private set; }
        /// <summary>
        /// Tracks CurrentConnection, which Initialize sets and Connection_Disconnected clears when
        /// the current connection drops.
        /// </summary>
        public bool IsConnected { get { return CurrentConnection != null; } }

        /// <summary>
        /// Raised when this <see cref="ClientSession"/> connects or loses its connection.
        /// </summary>
        public event EventHandler ConnectionChanged;


        /// <summary>
        /// Maps a site id to a UTC expiry time and the defaults fetched for it; entries are
        /// overwritten on refresh and never removed.
        /// </summary>
        Dictionary<int, Tuple<DateTime, IXLAVO.Integriti.SharedTypes.DTO.SiteDefaults>> siteDefaultCache = new Dictionary<int, Tuple<DateTime, IXLAVO.Integriti.SharedTypes.DTO.SiteDefaults>>();
        /// <summary>
        /// Returns the cached defaults while their expiry is still ahead, otherwise fetches from
        /// the server and caches for five minutes. For example, a fetch at minute 0 is served from
        /// cache at minute 4 and fetched again at minute 6. The lock is released during the remote
        /// call, so two threads missing at once may both fetch, and the later write wins.
        /// </summary>
        public IXLAVO.Integriti.SharedTypes.DTO.SiteDefaults GetSiteDefaults(int siteId)
        {
            lock (siteDefaultCache)
            {
                Tuple<DateTime, IXLAVO.Integriti.SharedTypes.DTO.SiteDefaults> defaults;
                if (siteDefaultCache.TryGetValue(siteId, out defaults))
                {
                    if (defaults.Item1 > DateTime.UtcNow)
                    {
                        return defaults.Item2;
                    }
                }
            }

            // Goes through ClientSession.Current rather than this instance, so it needs a current
            // session whose Services were set by Initialize.
            var info = ClientSession.Current.Services.UtilityServices.DefaultsForSite(siteId);

            lock (siteDefaultCache)
            {
                siteDefaultCache[siteId] = new Tuple<DateTime, IXLAVO.Integriti.SharedTypes.DTO.SiteDefaults>(DateTime.UtcNow + TimeSpan.FromMinutes(5), info);
            }

            return info;
        }

        /// <summary>
        /// Plain static read with no locking; null until SetCurrent is called.
        /// </summary>
        public static ClientSession Current
        {
            get
            {
                return _Current;
            }
        }
        /// <summary>
        /// Replaces the process-wide session; Initialize and RestartApplication read Current, so it
        /// should point at the instance being connected.
        /// </summary>
        public static void SetCurrent(ClientSession context)
        {
            _Current = context;
        }

        /// <summary>
        /// Only DataServices and Permissions exist at this point; Services, CurrentOperator and
        /// SoftwareLicenseInfo stay null until Initialize runs.
        /// </summary>
        public ClientSession(ClientApplicationType clientType)
        {
            ApplicationType = clientType;
            DataServices = new DbObjectGetter(this);
            Permissions = new OperatorPermissions();

        }

        /// <summary>
        /// Creates a data context for the current operator
        /// </summary>
        public GenericContext CreateContext()
        {
            // Before Initialize the context gets a null operator.
            GenericContext context = new GenericContext();
            context.Operator = CurrentOperator;
            return context;
        }

        private void OnConnectionChanged()
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null to invoke.
            EventHandler handler = ConnectionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reload the licence information from the server
        /// </summary>
        public IXLAVO.Integriti.SharedTypes.RPCInterfaces.SoftwareLicenseInfo RefreshLicenseInfo()
        {
            // Needs Services, so this only works after Initialize.
            SoftwareLicenseInfo = Services.LicensingServices.GetSoftwareLicenseInfo();
            return SoftwareLicenseInfo;
        }

        /// <summary>
        /// Connect with the given settings and wait for the attempt to finish
        /// </summary>
        /// <param name="endpoint">The settings to connect with</param>
        /// <param name="progress">Receives startup progress</param>
        /// <returns>The current connection, or null if it failed</returns>
        public ClientRPCConnection Connect(ClientSettings endpoint, StartupNotifier progress = null)
        {
            // The form drives the login; its completion reports arrive through ConnectProgress,
            // which releases the wait below.
            AutoUpdateClient connectingForm = new AutoUpdateClient(this, progress);

            connectingForm.ProgressChanged += (o, e) => ConnectProgress(o, e);

            connectingForm.Login(endpoint);
            // Waits at most 120000 ms, which is two minutes; on timeout or a failed login this
            // returns whatever CurrentConnection holds, null if Initialize never ran.
            waitForConnection.WaitOne(120000);
            return CurrentConnection;
        }

        /// <summary>
        /// Display a dialog box to let the user connect to a system
        /// </summary>
        /// <param name="progress">Receives startup progress</param>
        public ClientRPCConnection ConnectFromCommandLine(StartupNotifier progress = null)
        {
            AutoUpdateClient connectingForm = new AutoUpdateClient(this, progress);

            // Command-line arguments can pre-fill the dialog with settings saved in the registry;
            // null from FromCommandLineArgs leaves the dialog at its defaults.
            CommandLineArgsParser clargs = new CommandLineArgsParser(Environment.GetCommandLineArgs());
            ClientSettings parameters = FromCommandLineArgs(clargs);
            bool verboseLogging = clargs.Get("verboselog", false);

            OAuthSettingsForm connectArgs = new OAuthSettingsForm(connectingForm, verboseLogging);
            if (parameters != null)
                connectArgs.UpdateState(parameters);

            // Any result other than OK, such as cancelling, returns null without touching the
            // session.
            if (connectArgs.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return null;

            // Reads SoftwareLicenseInfo, which Initialize fills, so this assumes the dialog's OK
            // means the session is already initialized.
            LicenseNotifier.Show(SoftwareLicenseInfo.Warnings);
            return CurrentConnection;
        }

        /// <summary>
        /// Returns null unless a key-file flag is given and the named registry value can be read,
        /// decrypted and deserialized; any exception is swallowed and also yields null.
        /// </summary>
        ClientSettings FromCommandLineArgs(CommandLineArgsParser p)
        {
            try
            {
                string simpleKeyFile = "";

                ClientSettings.ConnectionMode cmdLineType = ClientSettings.ConnectionMode.Default;

                if (p.Get("connectWithCommandLineKeyFile", false))
                {
                    cmdLineType = ClientSettings.ConnectionMode.Secondary;
                    simpleKeyFile = ClientSettings.Filename;
                }

                // Checked after the plain key-file flag, so if both flags are given the
                // saved-key-file mode and its value name win.
                if (p.Get("connectWithCommandLineSavedKeyFile", false))
                {
                    cmdLineType = ClientSettings.ConnectionMode.Primary;
                    simpleKeyFile = p.Get("connectWithCommandLineSavedKeyFileValue", ClientSettings.SavedFilename);
                }

                if (cmdLineType == ClientSettings.ConnectionMode.Default)
                    return null;

                // Reads from the current user's hive; a missing value returns null.
                if (!Utilities.RegistryHelper2.TryGetValue(Microsoft.Win32.Registry.CurrentUser, ClientSettings.RootRegistryHive, simpleKeyFile, out object encryptedEndpoints))
                    return null;

                EasyCrypto crypto = new EasyCrypto();

                if (cmdLineType == ClientSettings.ConnectionMode.Primary)
                {
                    // In Primary mode the payload must carry a time-coded header no older than
                    // five minutes, matching what SerializeSettings writes.
                    crypto.UseTimecodedHeader = true;
                    crypto.MaximumAge = TimeSpan.FromMinutes(5);
                    // The value is deleted before decryption, so it can be read only once, even
                    // when decryption then fails.
                    Utilities.RegistryHelper2.TryDeleteValue(Microsoft.Win32.Registry.CurrentUser, ClientSettings.RootRegistryHive, simpleKeyFile);
                }

                string endpointsBytes = crypto.Decrypt(encryptedEndpoints.ToString(), "integriti", null);
                ClientSettings item = SerializeHelper.DeserializeItem<ClientSettings>(endpointsBytes);
                // The stored Mode is replaced by the mode chosen from the command line.
                item.Mode = cmdLineType;
                return item;
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Order matters here: Services must exist before handlers are registered and before the
        /// operator is fetched, and the operator must be known before the persistence context and
        /// permissions are set.
        /// </summary>
        internal void Initialize(ClientRPCConnection connection, ClientSettings parameterType)
        {
            _ConnectionParameters = parameterType;
            _ConnectedTo = connection.RemoteEndPoint;
            CurrentConnection = connection;
            // Subscribed so that a drop is handled by Connection_Disconnected, which unsubscribes
            // itself.
            CurrentConnection.Disconnected += Connection_Disconnected;

            IXLAVO.Integriti.SharedTypes.RPCInterfaces.IClientServicesProvider clientservices = CurrentConnection.GetDefaultHandler<IXLAVO.Integriti.SharedTypes.RPCInterfaces.IClientServicesProvider>();
            Services = clientservices.CreateClientServices();

            Services.EventsAndAlarmsServices.OperatorMessageAcknowledgedHandler += EventsAndAlarmsServices_OperatorMessageAcknowledgedHandler;

            DataServices.RegisterServiceHandlers();

            CurrentOperator = Services.OperatorAdmin.GetCurrentOperator();
            RemotePersistenceContext persistenceContext = new RemotePersistenceContext(Services.DefaultPersistenceContext);
            IXLAVO.ORM.ORMUtilities.SetPersistenceContext(CurrentOperator, persistenceContext);
            Permissions.SetOperator(CurrentOperator);

            RefreshLicenseInfo();

            ClientConnectionId = Services.UtilityServices.GetClientConnectionId();

            // Uses ClientSession.Current, so this instance must already be set as current or
            // another session's services are queried.
            ZoneStates.ZoneStateVisibility = ClientSession.Current.Services.UtilityServices.GetSystemSettings().InputStates;

            clientservices.Rpc_LoadSQLScriptsFolder();

            // Raised last so subscribers see a fully populated session.
            OnConnectionChanged();
        }

        private void EventsAndAlarmsServices_OperatorMessageAcknowledgedHandler(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Any of the three completed statuses, failure included, releases Connect's wait; progress
        /// reports that are not completions are ignored.
        /// </summary>
        void ConnectProgress(object sender, ProgressEventArgs e)
        {
            if (e.Status == ProgressEventArgs.ProgressStatus.CompletedOK || e.Status == ProgressEventArgs.ProgressStatus.CompletedFail || e.Status == ProgressEventArgs.ProgressStatus.CompletedWarning)
            {
                waitForConnection.Set();
            }
        }


        /// <summary>
        /// Static, so it is shared by every instance; each Set releases a single waiter and then
        /// resets.
        /// </summary>
        static AutoResetEvent waitForConnection = new AutoResetEvent(false);

        /// <summary>
        /// Serialize the current connection settings into an encrypted, timestamped string
        /// </summary>
        /// <returns></returns>
        public string SerializeSettings()
        {
            // The time-coded header lets a Primary-mode read in FromCommandLineArgs reject the
            // string once it is older than five minutes.
            EasyCrypto crypto = new EasyCrypto();
            crypto.UseTimecodedHeader = true;
            return crypto.Encrypt(SerializeHelper.SerializeItem(this._ConnectionParameters), "integriti", null);
        }

        /// <summary>
        /// Disconnect from the node
        /// </summary>
        public void Disconnect()
        {
            // Only closes the connection; clearing CurrentConnection and raising ConnectionChanged
            // are left to Connection_Disconnected.
            if (CurrentConnection != null)
            {
                CurrentConnection.Close();
            }
        }

        /// <summary>
        /// Stop handling disconnection of the current connection
        /// </summary>
        public void DetachDisconnectHandler()
        {
            // Taken into a local so a concurrent clear of CurrentConnection cannot cause a null
            // dereference between the check and the unsubscribe.
            ClientRPCConnection conn = CurrentConnection;
            if (conn != null)
            {
                conn.Disconnected -= Connection_Disconnected;
            }
        }

        /// <summary>
        /// Automatically clean up when we disconnect from the server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Connection_Disconnected(object sender, RPCDisconnectedEventArgs e)
        {
            // Senders of any other type are ignored.
            ClientRPCConnection conn = sender as ClientRPCConnection;

            if (conn == null)
                return;

            // Unsubscribing here means each connection is handled at most once.
            conn.Disconnected -= Connection_Disconnected;

            //if our current connection was disconnected we have to deal with that
            if (conn == CurrentConnection)
            {
                //mark context as disconnected
                CurrentConnection = null;
            }

            // Raised even when the dropped connection was not the current one.
            OnConnectionChanged();

            Log.Write(LogLevel.Error, "Disconnected from node: {0}", e.RemoteDisconnect);

            //let the operator know what just happened
            if (e.RemoteDisconnect)
            {
                // Only a remote disconnect leads to the lost-connection screen and restart; a
                // local Disconnect just logs.
                ShowConnectionLostScreen();
            }
        }

        void ShowConnectionLostScreen()
        {
            // Uses the first open ribbon form as the owner. If none is open, the screen is
            // skipped and the application restarts directly.
            DevExpress.XtraBars.Ribbon.RibbonForm parent = Application.OpenForms.OfType<DevExpress.XtraBars.Ribbon.RibbonForm>().FirstOrDefault();
            if (parent == null)
            {
                RestartApplication();
                return;
            }

            // Assigned inside the UI-thread call below; Invoke blocks until that call finishes, so
            // the handle is set before the overlay is closed.
            DevExpress.XtraSplashScreen.IOverlaySplashScreenHandle handle = null;

            DevExpress.XtraSplashScreen.OverlayWindowOptions parentOverlayOption = new DevExpress.XtraSplashScreen.OverlayWindowOptions();
            parentOverlayOption.FadeIn = true;
            parentOverlayOption.CustomPainter = new OverlayImagePainter(IXLAVO.Integriti.Client.Properties.Resources.Logo, null);
            // The overlay is created through Invoke on the parent form's thread because this
            // handler may be running on another thread.
            parent.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                //create overlay
                handle = DevExpress.XtraSplashScreen.SplashScreenManager.ShowOverlayForm(parent, parentOverlayOption);
            }));

            FluentSplashScreenOptions options = new FluentSplashScreenOptions();
            options.Title = TS.Translate("Connection Lost");
            // Names the application type by its enum description.
            options.Subtitle = String.Format("Your {0} has lost tcp connection to the server.", EnumDescriptionTypeConverter.GetEnumDescription(ClientSession.Current.ApplicationType));
            options.Opacity = 150;
            options.LoadingIndicatorType = FluentLoadingIndicatorType.Line;
            options.LogoImageOptions.Image = IXLAVO.Integriti.Client.Properties.Resources.Logo;

            SplashScreenManager.ShowFluentSplashScreen(options, null, parent, false, false, true, SplashFormStartPosition.Default, default(System.Drawing.Point));
            // Asks the splash screen to close with a delay of 10000 ms, computed from ten seconds.
            SplashScreenManager.CloseForm(false, (int)TimeSpan.FromSeconds(10).TotalMilliseconds, parent, true);
            parent.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                //close overlay
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(handle);
            }));

            // Reached after the overlay closes; the restart ends this process.
            RestartApplication();
        }

        /// <summary>
        /// Saves the encrypted settings to a registry value named from the saved filename and this
        /// process id, starts a new copy of the executable with that value name in its arguments,
        /// then kills this process. The process id in the name keeps values written by different
        /// processes apart.
        /// </summary>
        void RestartApplication()
        {
            Process process = Process.GetCurrentProcess();
            string settings = ClientSession.Current.SerializeSettings();
            string valueName = string.Format(ResourceStrings.ReadString(7094), ClientSettings.SavedFilename, process.Id);

            Utilities.RegistryHelper2.TrySetValue(Microsoft.Win32.Registry.CurrentUser, ClientSettings.RootRegistryHive, valueName, settings);
            // True only for the SystemDesigner application when the operator lacks the
            // AllowRemoteSession feature; it picks an extra argument for the new process.
            bool restrictedSession = !ClientSession.Current.Permissions.IsFeaturePermitted(feature => feature.AllowRemoteSession) && ClientSession.Current.ApplicationType == ClientApplicationType.SystemDesigner;
            Process.Start(process.MainModule.FileName, string.Format(ResourceStrings.ReadString(7107), valueName, restrictedSession ? ResourceStrings.ReadString(7174) : ""));
            // Kill ends the process at once, so no normal shutdown code runs after the new
            // instance is started.
            process.Kill();
        }
    }
}
