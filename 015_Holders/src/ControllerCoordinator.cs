/*
 * Runs the controller server. It builds a database connection from registry settings, creates the
 * shared services, and manages their lifecycle. Callers use CreateInstance, then the blocking
 * EnsureDatabaseCompatible and EnsureSystemSettings loops, then Initialize, Start and finally
 * Stop. Stop needs the discovery task that Initialize creates. Service tasks report new controller
 * connections, which are kept in two dictionaries keyed by serial number and by controller ID
 * under m_rlock. Bus messages are routed by runtime type to handlers, which find their target
 * connection by controller ID and forward the work to it.
 */
namespace Holders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Messages;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;
    using IXLAVO.Integriti.WELLEVIO;
    using IXLAVO.Logging;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Driver;
    using Microsoft.Win32;

    public sealed class ControllerCoordinator
    {
        /// <summary>
        /// Short names of every type deriving from Entity that is loaded when the class is first
        /// used. OnDataChangedMessage checks this set to pick the fast refresh period.
        /// </summary>
        private static HashSet<string> s_entityTypeNames;
        /// <summary>
        /// Short names of loaded types deriving from CredentialBase. These select the slower
        /// refresh period in OnDataChangedMessage.
        /// </summary>
        private static HashSet<string> s_credentialTypeNames;

        private IServiceTask m_tcpListenerService;
        private IServiceTask m_connectRequestHandler;
        private IServiceTask m_controllerConnection;
        private IServiceTask m_panelSerialConnector;
        private DiscoverySyncTask m_discoverySyncTask;
        private LicenseSyncTask m_licenseSyncTask;
        /// <summary>
        /// Volatile because Stop sets it on one thread while the startup retry loops read it on
        /// another.
        /// </summary>
        private volatile bool m_stopped;
        private ControllerConnector m_controllerConnector;
        private ZoneTask m_zoneTask;
        private UpdateTask m_updateTask;
        private DriverConnection m_driverConnection;

        static ControllerCoordinator()
        {
            // Only assemblies already loaded at first use are scanned. Matching is by Name without
            // namespace, so two types with the same short name count once. IsSubclassOf excludes
            // the base type itself.
            s_entityTypeNames = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies()
                                        .SelectMany(assembly => assembly.GetTypes())
                                        .Where(ty => ty.IsSubclassOf(typeof(Entity)))
                                        .Select(ty => ty.Name));

            s_credentialTypeNames = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies()
                                        .SelectMany(assembly => assembly.GetTypes())
                                        .Where(ty => ty.IsSubclassOf(typeof(CredentialBase)))
                                        .Select(ty => ty.Name));
        }

        /// <summary>
        /// Handles discovery requests taken from the bus and is disposed in Stop.
        /// </summary>
        private ControllerDiscovery2 m_controllerDiscovery = new ControllerDiscovery2();
        /// <summary>
        /// The four service tasks built in the constructor. Initialize hooks their StatusChanged,
        /// and Start and Stop iterate this list.
        /// </summary>
        private List<IServiceTask> m_tasks = new List<IServiceTask>();
        /// <summary>
        /// Guards both connection dictionaries. Every read and write of them happens inside this
        /// lock.
        /// </summary>
        private object m_rlock = new object();
        /// <summary>
        /// Live connection per controller serial number. A new connection for the same serial
        /// replaces the entry and stops the previous one.
        /// </summary>
        private Dictionary<string, ControllerConnection3> m_licenseIdentifierConnections = new Dictionary<string, ControllerConnection3>();
        /// <summary>
        /// Live connection per controller ID. Every lookup by controller ID, and every snapshot of
        /// connections, reads this dictionary.
        /// </summary>
        private Dictionary<int, ControllerConnection3> m_idConnections = new Dictionary<int, ControllerConnection3>();
        /// <summary>
        /// Used only with Monitor.Wait/Pulse, so Stop can wake the database retry wait instead of
        /// letting it run out.
        /// </summary>
        private object m_lock = new object();

        /// <summary>
        /// DbManager is created first because almost every later object takes it. LicenseManager
        /// must exist before LoadBalanceManager, which receives it. Nothing is started here; the
        /// tasks stay idle until Initialize and Start.
        /// </summary>
        public ControllerCoordinator()
        {
            // Both registry reads pass ServerCommon defaults as the fallback value. The plugin and
            // connection string then form the driver configuration.
            string ConnectionString = (string)Singletons.RegistryPaths.GetValue(Registry.LocalMachine, ServerCommon.IRIntegritiServiceRegistryKeyPath,
                                      StringResources.GetString(4458), ServerCommon.DefaultConnectionString);

            string ConnectionPlugin = (string)Singletons.RegistryPaths.GetValue(Registry.LocalMachine, ServerCommon.IRIntegritiServiceRegistryKeyPath,
                                      StringResources.GetString(4503), ServerCommon.DefaultConnectionPlugin);

            m_driverConnection = new DriverConnection(new DriverConfiguration(ConnectionPlugin, ConnectionString));

            // The cast throws InvalidCastException if the data store is not a
            // Singletons.DatabaseManager.
            DbManager = (Singletons.DatabaseManager)m_driverConnection.CreateDataStore();

            DataGenerator = new ControllerSyncService();

            ApiStateSaver = new Singletons.WriteBehindCache(DbManager);

            FirmwareUpdateManager = new FirmwareManager();

            // Each service task is only constructed and added to m_tasks. Start runs them later.
            m_tcpListenerService = new TcpListenerService(4711);
            m_tasks.Add(m_tcpListenerService);

            m_connectRequestHandler = new ConnectRequestHandler(DbManager);
            m_tasks.Add(m_connectRequestHandler);

            m_controllerConnection = new ControllerConnection2(DbManager);
            m_tasks.Add(m_controllerConnection);

            m_panelSerialConnector = new PanelSerialConnector(DbManager);
            m_tasks.Add(m_panelSerialConnector);

            ControllerStateHelper.Initialize(DbManager);
            ControllerCache.CreateInstance(DbManager);

            // The license manager is handed to the static Initialize after the sync task and
            // challenge handler have been built from the same DbManager.
            LicenseManager = new Singletons.LicenseManager2((BaseDBManager)DbManager);
            m_licenseSyncTask = new LicenseSyncTask(DbManager);
            ChallengeResponseManager = new ChallengeHandler(DbManager);
            Singletons.LicenseManager2.Initialize(LicenseManager);

            SystemHealthMonitor = new Singletons.HealthMonitorService(DbManager);
            Singletons.HealthMonitorService.Initialize(SystemHealthMonitor);

            ScheduleService.CreateInstance(DbManager);
            TriggerService.Initialize(DbManager, false);
            Singletons.PermissionCache.Initialize(DbManager);

            ReviewConverter = new ACVReviewTranslator((ISessionProvider)DbManager);

            // Identifies this server by machine id and machine name. Initialize subscribes to its
            // ServerChanged event.
            LoadBalanceManager = new ControllerConnection(DbManager, LicenseManager, Singletons.MachineSettings.MachineId, Environment.MachineName);

            TypeRegistry.Initialize();

            // These three tasks are not in m_tasks. Initialize starts them and Stop stops them
            // explicitly.
            m_controllerConnector = new ControllerConnector(DbManager);
            m_zoneTask = new ZoneTask(DbManager);
            m_updateTask = new UpdateTask(DbManager);
        }


        /// <summary>
        /// Null until CreateInstance runs. Calling CreateInstance again swaps in a fresh
        /// coordinator without stopping the old one.
        /// </summary>
        public static ControllerCoordinator Instance { get; private set; }


        public static void CreateInstance()
        {
            Instance = new ControllerCoordinator();
        }


        public ControllerSyncService DataGenerator { get; private set; }


        /// <summary>
        /// Toplevel management of all challenge response activities
        /// </summary>
        public ChallengeHandler ChallengeResponseManager { get; private set; }


        public FirmwareManager FirmwareUpdateManager { get; private set; }


        /// <summary>
        /// Manages information about the database.
        /// </summary>
        public Singletons.DatabaseManager DbManager { get; private set; }


        public Singletons.LicenseManager2 LicenseManager { get; private set; }


        public Singletons.HealthMonitorService SystemHealthMonitor { get; private set; }


        public Singletons.WriteBehindCache ApiStateSaver { get; private set; }


        public ACVReviewTranslator ReviewConverter { get; private set; }

        /// <summary>
        /// A manager of Controller Load Balancing.
        /// </summary>
        public ControllerConnection LoadBalanceManager { get; private set; }


        /// <summary>
        /// Guid.Empty until EnsureSystemSettings succeeds. CreateCryptoSession copies whatever
        /// value it holds at that moment.
        /// </summary>
        public Guid ControllerPairingCode { get; private set; }


        /// <summary>
        /// Ensures two tables exist, then retries the compatibility check once a second. Any result
        /// other than OK becomes an exception, so it takes the same retry path as a connection
        /// failure. The method returns normally when the check passes and also when Stop sets
        /// m_stopped, so the caller cannot tell which happened.
        /// </summary>
        public void EnsureDatabaseCompatible()
        {
            DbManager.EnsureTable(typeof(Input), StringResources.GetString(2746));
            DbManager.EnsureTable(typeof(ProcessGroup), StringResources.GetString(2746));

            int startAttempts = 0;

            while (!m_stopped)
            {
                try
                {
                    DriverDBHelper.DBCompatibility dbCompatibility = m_driverConnection.CheckCompatibility();

                    if (dbCompatibility != DriverDBHelper.DBCompatibility.OK)
                    {
                        throw new Exception(string.Format("DBIncompatible: {0}", dbCompatibility.ToString()));
                    }
                }
                catch (Exception ex)
                {
                    // The post-increment tests the old value, so failures 1, 61, 121 and so on are
                    // logged. Startup failures are therefore logged at most about once a minute,
                    // given the one-second wait.
                    if (startAttempts++ % 60 == 0)
                    {
                        Log.WriteException(LogLevel.Info, ex, "DB Check Failed. Retrying");
                    }
                    // Wait releases m_lock for up to 1000 ms. Stop pulses the same lock after
                    // setting m_stopped, so the loop condition ends the retries promptly.
                    lock (m_lock)
                    {
                        Monitor.Wait(m_lock, 1000);
                    }
                    continue;
                }

                break;
            }
        }


        /// <summary>
        /// Polls every five seconds until a SystemSettings row exists and the license is activated,
        /// then caches the pairing code. Each pass opens its own session. The finally block
        /// disposes it even when continue skips to the next pass. Exceptions are not caught here,
        /// so they end the loop and reach the caller. Thread.Sleep is not woken by Stop.
        /// </summary>
        internal void EnsureSystemSettings()
        {
            int attempts = 0;

            while (!m_stopped)
            {
                ISession DBSession = DbManager.GetSession();

                try
                {
                    Singletons.LicenseManager2.ActivationState licenseState = LicenseManager.GetActivationState();
                    SystemSettings dbSystemSettings = Singletons.DatabaseManager.GetSystemSettings(DBSession);

                    if (dbSystemSettings == null || licenseState == Singletons.LicenseManager2.ActivationState.NotActivated)
                    {
                        // Pass 1 logs the first message, and attempts becomes 1. On pass n the
                        // second test sees n, so passes 12, 24, 36 log the repeat message, about
                        // once a minute.
                        if (attempts++ == 0)
                        {
                            Log.Write(LogLevel.Info, "No License Found in the db. waiting for an admin to request a license.");
                        }
                        else if (attempts % 12 == 0)
                        {
                            Log.Write(LogLevel.Info, "No License Found in the db. still waiting for an admin to request a license.");
                        }
                        Thread.Sleep(5000);
                        continue;
                    }

                    // An empty code is replaced with this machine's id and saved, so later loads
                    // and other readers get a stable non-empty value.
                    if (dbSystemSettings.ControllerPairingCode == Guid.Empty)
                    {
                        Log.Write(LogLevel.Info, "License is invalid. setting remains default until license is set again.");
                        dbSystemSettings.ControllerPairingCode = Singletons.MachineSettings.MachineId;
                        DBSession.Save(dbSystemSettings);
                    }
                    ControllerPairingCode = dbSystemSettings.ControllerPairingCode;
                    Log.Write(LogLevel.Info, "Pairing Code Loaded");
                }
                finally
                {
                    if (DBSession != null)
                    {
                        DBSession.Dispose();
                    }
                }

                break;
            }
        }


        /// <summary>
        /// Must run before Start, so StatusChanged is hooked before the service tasks create
        /// connections. It also creates m_discoverySyncTask, which Stop later uses. The thread-pool
        /// minimum is raised before the schedule, trigger and sync tasks start.
        /// </summary>
        public void Initialize()
        {
            LicenseManager.RefreshLicenses();
            SystemHealthMonitor.LoadSettings();
            CommandQueue.CreateInstance(DbManager);
            DbManager.RegisterServer(ServerType.ControllerServer);
            DbManager.MessagingServices.Start();

            m_discoverySyncTask = new DiscoverySyncTask(DbManager);
            m_discoverySyncTask.SetLicenseService(LicenseManager);

            EnsureMinimumThreads();

            ScheduleService.Instance.Start();
            TriggerService.Instance.Start();
            m_licenseSyncTask.Start();

            FirmwareUpdateManager.LoadFirmwareFiles(DbManager);
            ReviewSources.Register(new ControllerReviewSource(DbManager, ReviewConverter));

            m_discoverySyncTask.Start();

            DbManager.MessagingServices.MessageReceived += OnBusMessageReceived;

            ChallengeResponseManager.Start();

            // Each task raises StatusChanged with a new connection in its args.
            // OnControllerConnected registers and starts that connection.
            foreach (IServiceTask task in m_tasks)
            {
                task.StatusChanged += OnControllerConnected;
            }

            m_controllerConnector.Start();
            m_zoneTask.Start();
            m_updateTask.Start();

            LoadBalanceManager.ServerChanged += OnServerChanged;
        }


        /// <summary>
        /// Counts controllers whose last server was this machine and raises the worker-thread
        /// minimum to three per controller. The minimum is never lowered. Example: a current
        /// minimum of 8 with 5 controllers gives Max(8, 15) = 15. The completion-port minimum is
        /// passed back unchanged.
        /// </summary>
        private void EnsureMinimumThreads()
        {
            ISession session = DbManager.GetSession();

            try
            {
                int controllerCount = session.CreateLinqQuery<Controller>()
                    .Where(c => c.State.LastServer.ID == Singletons.MachineSettings.MachineId)
                    .Count();

                int workerThreads, completionPortThreads;
                ThreadPool.GetMinThreads(out workerThreads, out completionPortThreads);
                ThreadPool.SetMinThreads(Math.Max(workerThreads, controllerCount * 3), completionPortThreads);
            }
            finally
            {
                if (session != null)
                {
                    session.Dispose();
                }
            }
        }


        /// <summary>
        /// ControllerStatusSync is stopped and the state helper started before the service tasks
        /// run, so connections that arrive later find the helper running.
        /// </summary>
        public void Start()
        {
            ControllerStatusSync.Stop();
            ControllerStateHelper.Start();

            m_tasks.ForEach(task => task.Start());

            DataGenerator.Start();
        }


        /// <summary>
        /// Producers stop first: the data generator, the three worker tasks and the service tasks.
        /// Then live connections are stopped, and finally the shared services are disposed.
        /// </summary>
        public void Stop()
        {
            DataGenerator.Stop();

            m_updateTask.Stop();
            m_zoneTask.Stop();
            m_controllerConnector.Stop();

            m_tasks.ForEach(task => task.Stop());

            List<ControllerConnection3> connections;
            lock (m_rlock)
            {
                // The copy lets disconnect handlers, fired while each connection stops, remove
                // dictionary entries without breaking this enumeration.
                connections = m_idConnections.Values.ToList();
            }

            foreach (ControllerConnection3 connection in connections)
            {
                connection.Stop();
            }

            // Save runs after all connections have stopped and before the messaging services are
            // disposed.
            ApiStateSaver.Save();
            m_discoverySyncTask.Stop();
            m_licenseSyncTask.Stop();
            TriggerService.Instance.Stop();
            ScheduleService.Instance.Stop();
            ChallengeResponseManager.Dispose();
            DbManager.MessagingServices.Dispose();
            m_controllerDiscovery.Dispose();
            LicenseManager.Dispose();
            DbManager.MessagingServices.MessageReceived -= OnBusMessageReceived;

            // Setting the flag and pulsing under the same lock lets the EnsureDatabaseCompatible
            // wait see m_stopped as soon as it wakes.
            lock (m_lock)
            {
                m_stopped = true;
                Monitor.Pulse(m_lock);
            }

            LoadBalanceManager.ServerChanged -= OnServerChanged;
        }


        /// <summary>
        /// Formats the number of connections currently keyed by controller ID.
        /// </summary>
        internal string StatusText
        {
            get
            {
                return string.Format(StringResources.GetString(3334), GetReviewsSnapshot().Count());
            }
        }


        /// <summary>
        /// Registers a new controller connection, replacing and stopping any earlier one for the
        /// same serial, and records a connected event. It then starts the connection. If TryLock
        /// fails within the heartbeat interval, the connection is stopped. Otherwise firmware is
        /// applied and load-balancer messages are hooked. The review sync runs only when the load
        /// balancer's TryConnect returns false.
        /// </summary>
        private void OnControllerConnected(object sender, ConnectionEventArgs args)
        {
            ControllerConnection3 previousConnection = null;
            ControllerConnection3 connection = args.Connection;
            Controller controller = connection.Controller;
            string lastUpdateText = "";
            TimeSpan sinceLastUpdate = TimeSpan.Zero;
            TimeSpan lastSessionLength = TimeSpan.Zero;

            LoadBalanceManager.IncrementOpenCount();

            if (controller.State != null)
            {
                DateTime now = DateTime.Now;
                DateTime lastUpdate = controller.State.LastHeartbeatTimeUtc;
                // Measures how far the controller is past its next expected heartbeat. Example:
                // with a 10000 ms heartbeat and the last heartbeat 100 s ago, this gives 90 s.
                sinceLastUpdate = now - lastUpdate.AddMilliseconds(controller.HeartbeatMSecs);

                // With a 10000 ms heartbeat the first text applies beyond 70.001 s. Below 30 s the
                // text is empty. In between, whole seconds are formatted, so 30.7 s shows as
                // 00:00:30.
                lastUpdateText = sinceLastUpdate > TimeSpan.FromMilliseconds(60001 + controller.HeartbeatMSecs)
                    ? IXLAVO.Util.TS.Translate(StringResources.GetString(3416))
                    : sinceLastUpdate < TimeSpan.FromSeconds(30d)
                        ? ""
                        : string.Format(StringResources.GetString(3367), TimeSpan.FromSeconds((int)sinceLastUpdate.TotalSeconds).ToString());

                // DateTime.MinValue means no connect time was recorded, and the session length
                // stays zero.
                if (controller.State.LastConnectTimeUtc != DateTime.MinValue)
                {
                    lastSessionLength = controller.State.LastHeartbeatTimeUtc - controller.State.LastConnectTimeUtc;
                }
            }

            // The swap and the stop of the previous connection happen in one locked step, so
            // lookups never see both. The new connection already holds the ID entry when the old
            // one stops. The old connection's disconnect handler therefore keeps that entry and
            // adds the replaced text.
            lock (m_rlock)
            {
                connection.StatusChanged += OnControllerDisconnected;

                m_licenseIdentifierConnections.TryGetValue(controller.SerialNumber, out previousConnection);

                m_licenseIdentifierConnections[controller.SerialNumber] = connection;
                m_idConnections[controller.ID] = connection;

                if (previousConnection != null)
                {
                    previousConnection.Stop();
                }
            }

            // The milliseconds since the last update and the last session length are stored as the
            // review's two extra objects.
            GenerateControllerEvent(ReviewBase.Transitions.ControllerConnected, ReviewBase.Levels.Information, DateTimeOffset.Now, controller,
                string.Format(StringResources.GetString(3483),
                    controller.Name,
                    connection.Name,
                    connection.WellevioTransport.IsEncrypted ? string.Format(StringResources.GetString(3584)) : "",
                    connection.WellevioTransport.IsLegacy ? string.Format(StringResources.GetString(3605)) : "",
                    connection.ConnectionDescription,
                    lastUpdateText),
                (long)sinceLastUpdate.TotalMilliseconds,
                (long)lastSessionLength.TotalMilliseconds);

            connection.Start();
            connection.RefreshState();

            // The disconnect handler is already subscribed, so the Stop here goes through the
            // normal disconnect cleanup.
            if (!connection.TryLock(controller.HeartbeatMSecs))
            {
                connection.Stop();
                return;
            }

            FirmwareUpdateManager.ApplyFirmwareBundle(controller.ID, connection.PanelInfo);

            connection.MessageReceived += OnConnectionMessageReceived;

            // When TryConnect returns true, the method ends without syncing reviews, clearing
            // pages or refreshing counts.
            if (LoadBalanceManager.TryConnect(connection))
            {
                return;
            }

            connection.SyncReview();
            connection.ClearPages();
            connection.RefreshCount();
        }


        /// <summary>
        /// Runs when a registered connection reports a status change. The serial entry is removed.
        /// The ID entry is removed only if it still points at this connection; otherwise the event
        /// text notes the replacement. The review is saved and the firmware update cancelled while
        /// m_rlock is held, so lookups wait for the database write.
        /// </summary>
        private void OnControllerDisconnected(object sender, ConnectionLostEventArgs args)
        {
            ControllerConnection3 connection = (ControllerConnection3)sender;
            Controller controller = connection.Controller;

            LoadBalanceManager.DecrementOpenCount();

            lock (m_rlock)
            {
                string replacedText = "";

                if (m_licenseIdentifierConnections.ContainsKey(controller.SerialNumber))
                {
                    m_licenseIdentifierConnections.Remove(controller.SerialNumber);
                }

                ControllerConnection3 currentConnection;
                if (m_idConnections.TryGetValue(controller.ID, out currentConnection))
                {
                    if (currentConnection == connection)
                    {
                        m_idConnections.Remove(controller.ID);
                    }
                    else
                    {
                        replacedText = string.Concat(StringResources.GetString(3618), IXLAVO.Util.TS.Translate(StringResources.GetString(3621)));
                    }
                }

                GenerateControllerEvent(ReviewBase.Transitions.ControllerDisconnected, ReviewBase.Levels.Information, DateTimeOffset.Now, controller,
                    string.Format(StringResources.GetString(3718),
                        controller.Name,
                        controller.SerialNumber,
                        connection.ConnectionDescription,
                        replacedText));

                connection.MessageReceived -= OnConnectionMessageReceived;

                FirmwareUpdateManager.CancelControllerUpdate(controller.ID);
            }
        }


        /// <summary>
        /// Returns a copy so callers can iterate and call into connections without holding m_rlock.
        /// </summary>
        internal List<ControllerConnection3> GetReviewsSnapshot()
        {
            lock (m_rlock)
            {
                return m_idConnections.Values.ToList();
            }
        }


        /// <summary>
        /// Returns null when no live connection is registered for the ID. Most bus handlers treat
        /// that as a silent no-op.
        /// </summary>
        internal ControllerConnection3 FindReviewForController(int id)
        {
            lock (m_rlock)
            {
                ControllerConnection3 result;
                if (!m_idConnections.TryGetValue(id, out result))
                {
                    return null;
                }
                return result;
            }
        }


        /// <summary>
        /// Always sets the current pairing code. Unless skipSiteInfo is true, it reads the first
        /// SiteInfo row, creating and saving a default row when none exists, so the first call
        /// seeds the site key for all later ones.
        /// </summary>
        internal ControllerSettings CreateCryptoSession(WELLEVIO_CRYPT_TYPES_T cryptType, bool skipSiteInfo = false)
        {
            ControllerSettings result = new ControllerSettings(cryptType);

            Guid systemID = ControllerPairingCode;

            result.PairingCode = systemID;

            if (!skipSiteInfo)
            {
                ISession write_session = DbManager.GetSession();

                try
                {
                    SiteInfo siteInfo = write_session.CreateQuery<SiteInfo>().FirstResult();

                    if (siteInfo == null)
                    {
                        siteInfo = SiteInfo.CreateDefault();

                        write_session.Save(siteInfo);
                    }

                    result.SiteCode = siteInfo.SiteKey;
                }
                finally
                {
                    if (write_session != null)
                    {
                        write_session.Dispose();
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Records a controller event not tied to any controller; the server's actor is used.
        /// </summary>
        internal void GenerateControllerEvent(ReviewBase.Transitions transition, ReviewBase.Levels severity, DateTimeOffset eventTime, string message)
        {
            GenerateControllerEvent(transition, severity, eventTime, null, message);
        }


        /// <summary>
        /// Records an event with no extra objects attached.
        /// </summary>
        internal void GenerateControllerEvent(ReviewBase.Transitions transition, ReviewBase.Levels severity, DateTimeOffset eventTime,
            Controller controller, string message)
        {
            GenerateControllerEvent(transition, severity, eventTime, controller, message, null, null);
        }


        /// <summary>
        /// Falls back to the server's actor when there is no controller or it has no actor. The
        /// controller ID is cast to ushort for the natural key, so only the low 16 bits remain: ID
        /// 70000 becomes 4464. Text is cut to 1024 characters, and each review is saved in its own
        /// session.
        /// </summary>
        internal void GenerateControllerEvent(ReviewBase.Transitions transition, ReviewBase.Levels severity, DateTimeOffset eventTime,
            Controller controller, string message, Object param1, Object param2)
        {
            DateTimeOffset EventTime = eventTime;

            Actor actor = controller == null ? null : controller.Actor;

            if (actor == null)
            {
                actor = DbManager.ServerInstance.Actor;
            }

            Review review = new Review(EventTime, actor, transition, severity, message, null);

            if (controller != null)
            {
                review.SetController(controller);
                review.Entity_1_ID = NaturalKey.Create((ushort)controller.ID, EntityType.Controller, 1u);
            }
            if (review.Text.Length > 1024)
            {
                review.Text = review.Text.Substring(0, 1024);
            }
            review.Object_1 = param1;
            review.Object_2 = param2;

            using (ISession session = DbManager.GetSession())
            {
                session.Save(review);
            }
        }


        /// <returns>A new db session</returns>
        internal ISession CreateOrmSession()
        {
            return DbManager.GetSession();
        }


        /// <summary>
        /// Sends the message to every listener on the shared messaging bus.
        /// </summary>
        internal void PublishMessage(Message message)
        {
            DbManager.MessagingServices.BroadcastMessage(message);
        }


        /// <summary>
        /// Dispatches on runtime type in a fixed order, and the first match wins. If a message type
        /// derives from one tested earlier, the earlier handler takes it. Messages matching none of
        /// the types are ignored. The AutoLog is disposed in finally, even when a handler throws.
        /// </summary>
        private void OnBusMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            AutoLog autoLog = new AutoLog(LogLevel.Info, StringResources.GetString(3809), e.Message);

            try
            {
                autoLog.IgnoreIfShorterThanMS(100L);

                Message message = e.Message;

                if (DowncastAndInvoke<DataChangedMessage>(message, m => OnDataChangedMessage(m)))
                {
                    return;
                }
                if (DowncastAndInvoke<InvokeActionMessage>(message, m => OnInvokeAction(m)))
                {
                    return;
                }
                if (DowncastAndInvoke<InvokeNonProgrammableActionMessage>(message, m => OnInvokeNonProgrammable(m)))
                {
                    return;
                }
                if (DowncastAndInvoke<WriteControllerLicenseMessage>(message, m => OnWriteControllerLicense(m)))
                {
                    return;
                }
                if (DowncastAndInvoke<MsgControllerDiscoveryRequestBase>(message, m => m_controllerDiscovery.HandleRequest(m)))
                {
                    return;
                }
                if (DowncastAndInvoke<ControllerFileIOMessage>(message, m => OnFileIo(m)))
                {
                    return;
                }
                if (DowncastAndInvoke<ControllerOperationMessage>(message, m => OnControllerOperation(m)))
                {
                    return;
                }
                if (DowncastAndInvoke<ReviewPointerManipulationMessage>(message, m => OnReviewPointerManipulation(m)))
                {
                    return;
                }
                if (DowncastAndInvoke<FirmwareUpdateRequestMessage>(message, m => OnFirmwareUpdateRequest(m)))
                {
                    return;
                }
                if (DowncastAndInvoke<ControllerFileIOResultMessage>(message, m => FirmwareUpdateManager.HandleFileIoResult(m.ControllerID, m)))
                {
                    return;
                }
                // This last check needs no return, because nothing follows it.
                DowncastAndInvoke<OperatorChallengeResponseMessage>(message, m => ChallengeHandler.SendChallengeResponse(m));
            }
            finally
            {
                if (autoLog != null)
                {
                    autoLog.Dispose();
                }
            }
        }


        /// <summary>
        /// The as-cast also yields null for a null message, so a null message matches no type and
        /// the method returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool DowncastAndInvoke<T>(Message jObject, Action<T> action) where T : class
        {
            T obj = jObject as T;

            if (obj is null)
            {
                return false;
            }

            action(obj);

            return true;
        }


        /// <summary>
        /// Only virtual card reads are handled. The cast to InvokeVirtualCardReadMessage throws for
        /// any other concrete type, and the catch logs that like any other failure.
        /// </summary>
        private void OnInvokeNonProgrammable(InvokeNonProgrammableActionMessage JObject)
        {
            try
            {
                if (JObject.ActionType == InvokeNonProgrammableActionMessage.NonProgrammableActionTypes.VirtualCardRead)
                {
                    InvokeVirtualCardReadMessage InvokeResult = (InvokeVirtualCardReadMessage)JObject;

                    ControllerConnection3 connection = FindReviewForController(InvokeResult.Source.ControllerID);

                    if (connection != null)
                    {
                        connection.ProcessVirtualCardRead(InvokeResult);
                    }
                }
            }
            catch (Exception Exception)
            {
                Log.WriteException(LogLevel.Error, Exception, "Exception trying to invoke action", JObject);
            }
        }


        /// <summary>
        /// The message is refreshed with an open session before the affected controllers are chosen
        /// from a snapshot. The session stays open until every selected connection has processed
        /// the action. Exceptions are logged, not rethrown.
        /// </summary>
        private void OnInvokeAction(InvokeActionMessage JObject)
        {
            try
            {
                ISession session = DbManager.GetSession();

                try
                {
                    JObject.Refresh(session);

                    List<ControllerConnection3> connections = GetReviewsSnapshot();

                    foreach (ControllerConnection3 connection in ControllerChannel2.SelectAffectedControllers(JObject.Action, connections))
                    {
                        connection.ProcessInvokeAction(JObject);
                    }
                }
                finally
                {
                    if (session != null)
                    {
                        session.Dispose();
                    }
                }
            }
            catch (Exception Exception)
            {
                Log.WriteException(LogLevel.Error, Exception, "Exception trying to invoke action", JObject);
            }
        }


        /// <summary>
        /// A DoorLocks operation with ControllerID 0 goes to every live connection. It then falls
        /// through to the single lookup, which for ID 0 finds something only if a connection is
        /// registered under 0. Any other message reaches just the connection with its ID.
        /// </summary>
        private void OnControllerOperation(ControllerOperationMessage JObject)
        {
            if (JObject.Action == ControllerOperationMessage.Operation.DoorLocks)
            {
                if (JObject.ControllerID == 0)
                {
                    foreach (ControllerConnection3 connection in GetReviewsSnapshot())
                    {
                        connection.HandleOperation(JObject);
                    }
                }
            }

            ControllerConnection3 target = FindReviewForController(JObject.ControllerID);

            if (target == null)
            {
                return;
            }

            target.HandleOperation(JObject);
        }


        /// <summary>
        /// The pointer is manipulated only when the product is not a trial and the controller has a
        /// live connection.
        /// </summary>
        private void OnReviewPointerManipulation(ReviewPointerManipulationMessage JObject)
        {
            ControllerConnection3 connection = FindReviewForController(JObject.ControllerID);

            if (connection == null)
            {
                return;
            }

            if (!Singletons.LicenseManager2.Instance.IsTrialProduct())
            {
                connection.ManipulateReviewPointer(JObject);
            }
        }


        private void OnFileIo(ControllerFileIOMessage e)
        {
            ControllerConnection3 connection = FindReviewForController(e.ControllerID);

            if (connection != null)
            {
                connection.ProcessFileIO(e);
            }
        }


        /// <summary>
        /// The connection sees the request first. The firmware manager then either handles it or,
        /// for CancelUpdate, cancels it. With no live connection, neither runs.
        /// </summary>
        private void OnFirmwareUpdateRequest(FirmwareUpdateRequestMessage JObject)
        {
            ControllerConnection3 connection = FindReviewForController(JObject.ControllerID);

            if (connection != null)
            {
                connection.ProcessFirmwareUpdate(JObject);
                if (JObject.Function != FirmwareUpdateFunction.CancelUpdate)
                {
                    FirmwareUpdateManager.HandleFirmwareUpdateRequest(JObject);
                    return;
                }
                FirmwareUpdateManager.CancelFirmwareUpdate(JObject);
            }
        }


        /// <summary>
        /// Create changes are skipped. Entity types shorten the generator period to 1 s and
        /// credential types to 5 s. The entity set is tested first, so a name in both sets gets 1
        /// s. A null EntityType matches neither set. SystemSettings changes queue the reload on the
        /// thread pool so the bus handler returns at once.
        /// </summary>
        private void OnDataChangedMessage(DataChangedMessage JObject)
        {
            try
            {
                if (JObject.ChangeType == IXLAVO.ORM.ChangeType.Create)
                {
                    return;
                }

                if (s_entityTypeNames.Contains(JObject.EntityType?.Name))
                {
                    DataGenerator.ChangePeriod(TimeSpan.FromSeconds(1d));
                }
                else if (s_credentialTypeNames.Contains(JObject.EntityType?.Name))
                {
                    DataGenerator.ChangePeriod(TimeSpan.FromSeconds(5d));
                }

                if (typeof(SystemSettings) == JObject.EntityType)
                {
                    ThreadPool.QueueUserWorkItem(state => ReloadServerSettings(), null);
                }
            }
            catch (Exception Exception)
            {
                Log.WriteException(LogLevel.Error, Exception, "DB notification error on object", JObject);
            }
        }


        /// <summary>
        /// Reloads the current server and the required firmware versions after system settings
        /// change.
        /// </summary>
        private void ReloadServerSettings()
        {
            LoadBalanceManager.LoadCurrentServer();
            FirmwareUpdateManager.UpdateRequiredVersions();
        }


        /// <summary>
        /// Finds every controller row with the message's serial number, warning when there is more
        /// than one. The license is written to each matching controller that has a live connection;
        /// controllers without one are skipped.
        /// </summary>
        private void OnWriteControllerLicense(WriteControllerLicenseMessage JObject)
        {
            ISession session = DbManager.GetSession();

            try
            {
                List<Controller> controllers = session.CreateQuery<Controller>()
                    .Where(IXLAVO.ORM.Filter.Equal(StringResources.GetString(4082), JObject.SerialNumber))
                    .List();

                if (controllers.Count > 1)
                {
                    Log.Write(LogLevel.Warning, StringResources.GetString(4125), JObject.SerialNumber, controllers.Count);
                }

                foreach (Controller controller in controllers)
                {
                    ControllerConnection3 connection = FindReviewForController(controller.ID);

                    if (connection != null)
                    {
                        connection.WriteLicense(JObject);
                    }
                }
            }
            finally
            {
                if (session != null)
                {
                    session.Dispose();
                }
            }
        }


        /// <summary>
        /// Applies a new server address only to a live, online connection. Otherwise it logs at
        /// debug level and returns.
        /// </summary>
        private void OnServerChanged(object sender, ControllerInfo info)
        {
            ControllerConnection3 connection = FindReviewForController(info.ControllerId);

            if (connection == null || !connection.IsOnline)
            {
                Log.WriteNamed(LogLevel.Debug, StringResources.GetString(4295), StringResources.GetString(4324));
                return;
            }

            connection.SetAddress(info.ServerIPAddress);
        }


        /// <summary>
        /// Forwards status messages from a connection, with its sender, to the load balancer.
        /// </summary>
        private void OnConnectionMessageReceived(object sender, LoadBalancerStatusMessage e)
        {
            LoadBalanceManager.HandleStatusChange(sender, e);
        }
    }
}
