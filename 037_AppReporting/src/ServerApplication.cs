/*
 * Hosts the reporting server process. The private constructor reads SQL credentials from the
 * registry and builds one DatabaseManager, which every cache, worker, monitor and the RPC host
 * receive. StartBackgroundStartup then runs ConnectToDatabase on its own thread. That method walks
 * an ordered list of startup steps through ExecuteStep, which retries each step until it succeeds,
 * runs out of attempts or the application is closed. Sessions from OpenSession,
 * OpenOperatorSession and GetDatabaseSession depend on the DatabaseState that this sequence
 * records. Shutdown stops the components, then sets closed and pulses the shared lock so retry
 * loops end; CreateInstance must run before Current returns anything but null.
 */
using IXLAVO.AutoUpdate;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.Util;
using System;
using System.Data.SqlClient;
using System.Threading;
using ActionCommands;
using Singletons;

namespace App.Reporting
{
    public sealed class ServerApplication
    {
        /// <summary>
        /// Set only by CreateInstance, without locking. A second call replaces the instance with a
        /// new one, which re-reads the registry and rebuilds every component.
        /// </summary>
        private static ServerApplication singleton = null;

        /// <summary>
        /// UNDEFINED holds until the first startup step fails or the connection completes.
        /// SetDatabaseState chooses ERROR or DISCONNECTED, and only ConnectToDatabase sets
        /// CONNECTED.
        /// </summary>
        public enum DatabaseStatus
        {
            UNDEFINED = 0,
            CONNECTED = 1,
            DISCONNECTED = 2,
            ERROR = 3
        }

        public DatabaseManager DbManager { get; private set; }
        public WriteBehindCache ApiStateSaver { get; private set; }
        public RpcHost RPCServer { get; private set; }
        public ClientServicesProvider ClientServicesManager { get; private set; }
        public LicenseManager2 LicenseManager { get; private set; }
        /// <summary>
        /// Kept so CheckDatabaseCompatibility can query schema compatibility; DbManager is obtained
        /// from this driver.
        /// </summary>
        private IntegritiDbDriver schemaManager;
        public HealthMonitorService SystemHealthMonitor { get; private set; }
        public VisitorService VisitorManagementMonitor { get; private set; }
        /// <summary>
        /// One lock object serves both the one-second retry wait in ExecuteStep and the PulseAll in
        /// Shutdown, so a pulse can cut a wait short.
        /// </summary>
        private object threadblocker = new object();
        /// <summary>
        /// Volatile because Shutdown sets it on one thread while the startup thread reads it on
        /// every pass of the ExecuteStep loop and before marking the database connected.
        /// </summary>
        private volatile bool closed = false;

        private VersionInfoProvider rpcAppInfo;
        private DatabaseSyncWorker databaseSyncWorker;
        private EventLogWorker eventLogWorker;
        private AlarmNotifier alarmNotifier;
        private SchedulerReportHandler schedulerReportHandler;
        private ScheduleManager scheduleManager;
        private TimeZoneSync timeZoneSync;
        private DeviceSyncManager deviceSyncManager;
        private EventQueueProcessor eventQueueProcessor;
        private AlertPermissionProvider alertPermissionProvider;
        private AutoUpdateSource autoUpdateSource;

        internal DatabaseStatus DatabaseState { get; private set; } = DatabaseStatus.UNDEFINED;
        /// <summary>
        /// Message and exception from the most recent failed startup step before connection.
        /// GetDatabaseSession puts them into its error.
        /// </summary>
        private string databaseStateMessage = null;
        private Exception databaseStateException = null;
        private Thread databaseConnectThread;

        public static ServerApplication Current
        {
            get
            {
                return singleton;
            }
        }

        public static void CreateInstance()
        {
            singleton = new ServerApplication();
        }

        private ServerApplication()
        {
            // The translation callback returns the client language of the current operator when an
            // operator context is available, and null otherwise.
            TS.GetTranslationLanguage = () => OperatorContext2.IsAvailable ? OperatorContext2.OperatorContext?.ClientLanguage : null;
            // SQL login and password are read from the server key under LocalMachine, with the
            // RegistryPaths defaults given for absent values.
            string username = Convert.ToString(RegistryHelper.GetValueSetDefault(Microsoft.Win32.Registry.LocalMachine, RegistryPaths.ServerKey, "SQLUser", RegistryPaths.DefaultSqlUser));
            string password = Convert.ToString(RegistryHelper.GetValueSetDefault(Microsoft.Win32.Registry.LocalMachine, RegistryPaths.ServerKey, "SQLPassword", RegistryPaths.DefaultSqlPassword));
            schemaManager = new IntegritiDbDriver(new DriverConfiguration(username, password));
            // The cast manager created here is the single instance passed to every component built
            // below.
            this.DbManager = (DatabaseManager)schemaManager.GetDBManager();

            RPCServer = new RpcHost();
            ApiStateSaver = new WriteBehindCache(DbManager);
            rpcAppInfo = new VersionInfoProvider(this.DbManager, RPCServer.RpcServer);
            alertPermissionProvider = new AlertPermissionProvider(DbManager);
            LicenseManager = new LicenseManager2(DbManager);
            ExternalAuthService.Initialize(DbManager);

            eventLogWorker = new EventLogWorker(DbManager);
            alarmNotifier = new AlarmNotifier(DbManager);
            schedulerReportHandler = new SchedulerReportHandler(DbManager);
            EventArchiver.CreateInstance(DbManager);
            PermissionCache.Initialize(DbManager, (IValueSource)null);
            eventQueueProcessor = new EventQueueProcessor(DbManager);
            CacheWarmer.CreateInstance(DbManager);
            VisitorManagementMonitor = new VisitorService(DbManager);

            ConfigWatcher.Configure(DbManager, true);
            LicenseManager2.Initialize(LicenseManager);
            TrafficCounter.Init(DbManager);
            SystemHealthMonitor = new HealthMonitorService(DbManager);
            HealthMonitorService.Initialize(SystemHealthMonitor);

            StartupChecks.Init(DbManager, LicenseManager);
            LayoutGuard.Initialize();

            scheduleManager = new ScheduleManager(DbManager);
            timeZoneSync = new TimeZoneSync(DbManager);
            deviceSyncManager = new DeviceSyncManager(DbManager);
            ConfigureThreadPool();
        }

        public string CurrentVersion => rpcAppInfo.GetVersion();

        /// <summary>
        /// Raises the minimum worker thread count to at least three per processor and never lowers
        /// it; the completion port minimum is kept. Example: 8 processors with a minimum of 8 gives
        /// max(8, 24) = 24.
        /// </summary>
        private void ConfigureThreadPool()
        {
            int workerThreads, completionPortThreads;
            ThreadPool.GetMinThreads(out workerThreads, out completionPortThreads);
            ThreadPool.SetMinThreads(Math.Max(workerThreads, Environment.ProcessorCount * 3), completionPortThreads);
        }

        /// <summary>
        /// Throws when there is no current operator. An operator whose OperatorType is null gets a
        /// plain database session, and any other operator gets it wrapped in an OperatorSession
        /// that carries their permissions.
        /// </summary>
        public ISession OpenSession()
        {

            var currentOperator = OperatorContext2.OperatorContext.CurrentOperator;
            if (currentOperator == null)
                throw new Exception("No current operator");
            if (currentOperator.OperatorType == null)
            {
                return GetDatabaseSession();
            }
            else
            {
                ISession session = new OperatorSession(GetDatabaseSession(), currentOperator, OperatorContext2.OperatorContext.Permissions);
                return session;
            }
        }

        /// <summary>
        /// Differs from OpenSession only in that a missing operator also gets a plain database
        /// session instead of an exception.
        /// </summary>
        public ISession OpenOperatorSession()
        {
            var currentOperator = OperatorContext2.OperatorContext.CurrentOperator;

            if (currentOperator == null || currentOperator.OperatorType == null)
                return GetDatabaseSession();

            ISession session = new OperatorSession(GetDatabaseSession(), currentOperator, OperatorContext2.OperatorContext.Permissions);
            return session;
        }

        /// <summary>
        /// Two separate errors: UNDEFINED means startup has recorded nothing yet, while
        /// DISCONNECTED or ERROR reports the last failed step's message and exception. Only
        /// CONNECTED reaches DbManager.
        /// </summary>
        public ISession GetDatabaseSession()
        {
            if (DatabaseState == DatabaseStatus.UNDEFINED)
                throw new DatabaseUnavailableException(TS.Translate(StringPool.ReadString(5463)));

            if (DatabaseState != DatabaseStatus.CONNECTED)
                throw new DatabaseUnavailableException(string.Format(StringPool.ReadString(5665), databaseStateMessage, databaseStateException.Message), databaseStateException);

            return DbManager.GetSession();
        }

        /// <summary>
        /// Returns at once. ConnectToDatabase runs on a new thread, which is a foreground thread by
        /// default, so required steps that keep retrying also keep the process alive.
        /// </summary>
        public void StartBackgroundStartup()
        {
            databaseConnectThread = new Thread(ConnectToDatabase);
            databaseConnectThread.Start();
        }
        
        /// <summary>
        /// isAvailable true means the database answered but a step failed: this logs at error level
        /// and records ERROR. False logs a warning and records DISCONNECTED. Each call overwrites
        /// the message and exception.
        /// </summary>
        private void SetDatabaseState(Exception ex, string message, bool isAvailable)
        {
            Log.WriteException(isAvailable ? LogLevel.ERROR : LogLevel.WARNING, ex, "Database state is: {0}", message);
            DatabaseState = isAvailable ? DatabaseStatus.ERROR : DatabaseStatus.DISCONNECTED;
            databaseStateMessage = message;
            databaseStateException = ex;
        }

        /// <summary>
        /// The provider is created before the RPC host starts. On failure the error is logged, a
        /// ServerHealthServiceStop health event is raised and the exception is rethrown to the
        /// caller.
        /// </summary>
        public void StartClientServices()
        {
            try
            {
                ClientServicesManager = new ClientServicesProvider();
                RPCServer.Start();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "ConnecRpcServer() failed.");
                HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.ServerHealthServiceStop);
                throw;
            }
        }

        /// <summary>
        /// Relies on RPCServer built in the constructor. It registers the auto-update interfaces on
        /// its RpcServer with IsUpdateRequiredCallback as the decision function, and handles
        /// failure the same way as StartClientServices.
        /// </summary>
        internal void StartAutoUpdate()
        {
            try
            {
                this.autoUpdateSource = new AutoUpdateSource(RPCServer.RpcServer, IsUpdateRequiredCallback);
                this.autoUpdateSource.RegisterInterfaces();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "ConnecRpcServer() failed.");
                HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.ServerHealthServiceStop);
                throw;
            }
        }

        private UpdateRequestResponseV3 IsUpdateRequiredCallback(ProductInfoV3 productInfo)
        {
            UpdateRequestResponseV3 response = new UpdateRequestResponseV3()
            {
                ProductName = IRDefaults.PRODUCT_NAME,
                CustomerFacingProductName = IRDefaults.PRODUCT_NAME,
                ProductVersion = Misc.GetApplicationVersionString(),
                DotNetVersion = Misc.GetDotNetRuntimeVersion()
            };

            // this is the default response it can always update
            response.CanUpdate = true;

            Version currentServerVersion = new Version(productInfo.ProductVersion);
            Version thisServerVersion = new Version(Misc.GetApplicationVersionString());
            Version dotNetVersion = new Version(productInfo.DotNetVersion);
            Version thisDotNetVersion = new Version(Misc.GetDotNetRuntimeVersion());

            // if the remote dot net version is different then a dot net update is required
            if (thisDotNetVersion != dotNetVersion)
            {
                response.RequiresDotNetUpdate = true;
            }

            // if the remote major, minor or build version is different then update is required
            if (thisServerVersion.Major != currentServerVersion.Major || thisServerVersion.Minor != currentServerVersion.Minor || thisServerVersion.Build != currentServerVersion.Build)
            {
                response.RequiresUpdate = true;
            }
            else
            {
                response.RequiresUpdate = false;
            }

            return response;
        }

        /// <summary>
        /// Components stop in a fixed order, with the sync managers and RPC host first and the
        /// license manager last. closed is set only after all of them, so a startup thread still
        /// retrying keeps looping until the end of this method.
        /// </summary>
        public void Shutdown()
        {
            deviceSyncManager.Stop();
            timeZoneSync.Stop();
            scheduleManager.Stop();
            RPCServer.Stop();
            ClientServicesManager.Dispose();
            ((IDisposable)DbManager.MessagingServices).Dispose();
            eventLogWorker.Stop();
            alarmNotifier.Stop();
            schedulerReportHandler.Unsubscribe();
            eventQueueProcessor.Stop();
            CacheWarmer.Current.Dispose();
            VisitorManagementMonitor.Stop();
            ConfigWatcher.Current.Stop();
            EventArchiver.Current.Stop();
            PermissionCache.Instance.Dispose();
            StartupChecks.Instance.Shutdown();
            ExternalAuthService.Reset();
            alertPermissionProvider.Dispose();
            LicenseManager.Dispose();

            // Setting closed under the lock and pulsing wakes any ExecuteStep blocked in
            // Monitor.Wait. It sees closed at once and leaves its loop instead of waiting out the
            // second.
            lock (threadblocker)
            {
                closed = true;
                // tell adhoc threads to close
                Monitor.PulseAll(threadblocker);

            }
        }

        /// <summary>
        /// Throws DatabaseUnavailableException when the schema is not OK or the licensed product
        /// type is rejected by IsProductTypeAllowed. It runs as a required step, so each throw is
        /// retried every second.
        /// </summary>
        private void CheckDatabaseCompatibility()
        {
            DriverDBHelper.DBCompatibility compatibility = schemaManager.GetDatabaseCompatiblilty();
            if (compatibility != DriverDBHelper.DBCompatibility.OK)
                throw new DatabaseUnavailableException(string.Format(StringPool.ReadString(5750), Misc.Description(compatibility)));

            LicenseManager.RefreshLicenses();
            // ProductType.None skips the edition check, so a server with no licence type
            // can still start.
            if (LicenseManager.ProductType != ProductType.None)
            {
                if (!IsProductTypeAllowed(LicenseManager.ProductType))
                    throw new DatabaseUnavailableException(string.Format(StringPool.ReadString(5803), Misc.Description(compatibility)));
            }
        }

        /// <summary>
        /// Required steps retry without limit and hold up everything after them, while optional
        /// steps give up after three attempts and startup moves on. The sync worker is created in a
        /// required step before its Prepare and Start steps use it.
        /// </summary>
        private void ConnectToDatabase()
        {
            RunRequiredStep(StringPool.ReadString(5894), () => CheckDatabaseCompatibility());
            RunRequiredStep(StringPool.ReadString(5927), () => DatabaseMaintenance.Verify(DbManager));
            RunStep(StringPool.ReadString(5970), () => SystemHealthMonitor.LoadSettings());
            RunStep(StringPool.ReadString(5999), () => WarningCache.Initialize(DbManager));
            RunRequiredStep(StringPool.ReadString(6040), () => DbManager.RegisterServer(ServerType.ApplicationServer));
            RunStep(StringPool.ReadString(6069), () => DatabaseMaintenance.Purge(DbManager));
            RunStep(StringPool.ReadString(6108), () =>
            {
                using (ISession session = DbManager.GetSession())
                {
                    DbManager.CurrentProvider.Load(session);
                }
            });
            RunStep(StringPool.ReadString(6143), () => DbManager.InitializeDefaults());
            RunStep(StringPool.ReadString(6178), () => DbManager.InitializeTriggers());
            RunRequiredStep(StringPool.ReadString(6221), () => databaseSyncWorker = new DatabaseSyncWorker(DbManager));
            RunStep(StringPool.ReadString(6246), () => databaseSyncWorker.Prepare());
            RunStep(StringPool.ReadString(6301), () => DbManager.CurrentProvider.RAMCache.Reload());

            // If Shutdown ran during startup, a required step loop exits without success. In that
            // case the state never becomes CONNECTED, the started event is not set, and every
            // later RunStep returns without running its action because its loop condition is
            // already false.
            if (!closed)
            {
                databaseSyncWorker.LicenseKeyManager = LicenseManager;
                // From here GetDatabaseSession hands out sessions, and failures in later steps no
                // longer change the recorded state.
                DatabaseState = DatabaseStatus.CONNECTED;
                RunRequiredStep(StringPool.ReadString(6324), () => DbManager.MessagingServices.Start());
                Console.WriteLine(StringPool.ReadString(6359));
                // A named wait handle is system-wide, so a waiter in another process that opens
                // the same name is released. AutoReset releases one waiter per Set.
                EventWaitHandle startedEvent = new EventWaitHandle(false, EventResetMode.AutoReset, StringPool.ReadString(6402));
                startedEvent.Set();
            }

            RunStep(StringPool.ReadString(6475), () => Scheduling.SchedulerService.Initialize(new ReportTaskScheduler(DbManager)));
            RunStep(StringPool.ReadString(6526), () => Scheduling.SchedulerService.Instance.Start());
            RunStep(StringPool.ReadString(6559), () => alertPermissionProvider.Load());
            RunStep(StringPool.ReadString(6606), () => databaseSyncWorker.Start());
            RunStep(StringPool.ReadString(6643), () => EventArchiver.Current.Start());
            RunStep(StringPool.ReadString(6680), () => PermissionCache.Instance.Start());
            RunStep(StringPool.ReadString(6723), () => ConfigWatcher.Current.Start());
            RunStep(StringPool.ReadString(6756), () => eventLogWorker.Start());
            RunStep(StringPool.ReadString(6793), () => alarmNotifier.Start());
            RunStep(StringPool.ReadString(6840), () => schedulerReportHandler.Subscribe());
            RunStep(StringPool.ReadString(6897), () => CommunicationServiceManager.Initialize(new DatabaseHolder(DbManager)));
            RunStep(StringPool.ReadString(6940), () => CommunicationServiceManager.Current.RetryNow());
            RunStep(StringPool.ReadString(6995), () => scheduleManager.Start());
            RunStep(StringPool.ReadString(7052), () => timeZoneSync.Start());
            RunStep(StringPool.ReadString(7085), () => deviceSyncManager.Start());
            RunStep(StringPool.ReadString(7124), () => eventQueueProcessor.Start());
            RunStep(StringPool.ReadString(7167), () => CacheWarmer.Current.Warm());
            RunStep(StringPool.ReadString(7200), () => ReviewArchiver.Start(DbManager));
            RunStep(StringPool.ReadString(7241), () => VisitorManagementMonitor.Start());
        }

        /// <summary>
        /// Optional step: three attempts about a second apart, after which the failure is logged
        /// and skipped.
        /// </summary>
        private void RunStep(string stepName, System.Action action)
        {
            ExecuteStep(stepName, action, 3);
        }

        /// <summary>
        /// Passing -1 makes the maxAttempts &gt; 0 test false, so only success or closed ends the
        /// loop.
        /// </summary>
        private void RunRequiredStep(string stepName, System.Action action)
        {
            ExecuteStep(stepName, action, -1);
        }

        /// <summary>
        /// Never throws to its caller: success prints to the console and returns, and failures are
        /// recorded and retried. Example with maxAttempts 3: attempts 1 and 2 fail and each waits;
        /// attempt 3 fails, 3 &gt;= 3 logs and returns without waiting. The AutoLog scope covers
        /// the whole retry loop.
        /// </summary>
        private void ExecuteStep(string stepName, System.Action action, int maxAttempts)
        {
            int attempts = 0;
            using (new AutoLog(LogLevel.DEBUG, StringPool.ReadString(7292), stepName))
            {
                while (!closed)
                {
                    attempts++;
                    try
                    {
                        action();
                        Console.WriteLine(string.Format(StringPool.ReadString(7333), stepName));
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Only a SqlException counts as losing the database and records
                        // DISCONNECTED. Any other exception records ERROR, because the database
                        // itself was reachable. Once the database is CONNECTED, a failing step is
                        // only logged and the state is kept.
                        bool isAvailable = !(ex is SqlException);
                        // A SqlException is reported as a lost database connection, and any other
                        // exception as a startup error.
                        HealthMonitorLogEventTypes eventType = isAvailable ? HealthMonitorLogEventTypes.ServerStartupError : HealthMonitorLogEventTypes.DatabaseConnectionLost;
                        if (DatabaseState == DatabaseStatus.CONNECTED)
                            Log.WriteException(LogLevel.ERROR, ex, "Startup step failed: {0}", stepName);
                        else
                            SetDatabaseState(ex, StringPool.ReadString(7406) + stepName, isAvailable);
                        HealthMonitorService.Instance.HandleHealthEvent(eventType);

                        if (maxAttempts > 0 && attempts >= maxAttempts)
                        {
                            Log.Write(LogLevel.ERROR, StringPool.ReadString(7469), stepName, maxAttempts);
                            return;
                        }

                        // Monitor.Wait releases the lock while waiting, which lets Shutdown take
                        // it and pulse; the wait ends after 1000 ms or at the pulse.
                        lock (threadblocker)
                        {
                            Monitor.Wait(threadblocker, 1000);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The answer depends on the product family in Defaults. Within a family, the evaluation
        /// type is allowed only on an evaluation build and the paid types only on a non-evaluation
        /// build. Any other type, including one from the other family, is rejected; for example
        /// ProfessionalPlus under the Pro Standard family falls to the default and returns false.
        /// </summary>
        public bool IsProductTypeAllowed(ProductType productType)
        {
            if (Defaults.Product_Family == Defaults.ProductFamily.Integriti_Pro_Standard)
            {
                switch (productType)
                {
                    case ProductType.ProfessionalStandardEvaluation: return LayoutGuard.IsEvaluationBuild();
                    case ProductType.ProfessionalStandard:
                    case ProductType.ProfessionalStandardPlus:
                    case ProductType.ProfessionalStandardLite:
                    case ProductType.ProfessionalStandardSite:
                    case ProductType.ProfessionalStandardUnlimited:
                        return !LayoutGuard.IsEvaluationBuild();
                    default: return false;
                }
            }
            else
            {
                switch (productType)
                {
                    case ProductType.ProfessionalEvaluation: return LayoutGuard.IsEvaluationBuild();
                    case ProductType.Professional:
                    case ProductType.ProfessionalPlus:
                    case ProductType.Enterprise:
                    case ProductType.EnterpriseSite:
                    case ProductType.EnterpriseUnlimited:
                        return !LayoutGuard.IsEvaluationBuild();
                    default: return false;
                }
            }
        }
    }
}
