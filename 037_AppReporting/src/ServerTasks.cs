using Singletons;

namespace App.Reporting
{
    // The application server's background parts that exist nowhere else under any name. Their only
    // caller is ServerApplication: it builds each on the data store in its constructor, starts it
    // as one step of the database startup and stops it in Shutdown. What each does while running
    // is not set out by the callers, so each holds its store and whether it runs (as 015's
    // coordinator tasks do).

    /// <summary>A part of the application server bound to its data store, started and stopped with it.</summary>
    public abstract class ServerTask
    {
        protected ServerTask(DatabaseManager databaseManager)
        {
            DatabaseManager = databaseManager;
        }

        protected DatabaseManager DatabaseManager { get; private set; }

        public bool IsRunning { get; private set; }

        public virtual void Start()
        {
            IsRunning = true;
        }

        public virtual void Stop()
        {
            IsRunning = false;
        }
    }

    public sealed class EventLogWorker : ServerTask
    {
        public EventLogWorker(DatabaseManager databaseManager) : base(databaseManager)
        {
        }
    }

    public sealed class AlarmNotifier : ServerTask
    {
        public AlarmNotifier(DatabaseManager databaseManager) : base(databaseManager)
        {
        }
    }

    public sealed class EventQueueProcessor : ServerTask
    {
        public EventQueueProcessor(DatabaseManager databaseManager) : base(databaseManager)
        {
        }
    }

    public sealed class ScheduleManager : ServerTask
    {
        public ScheduleManager(DatabaseManager databaseManager) : base(databaseManager)
        {
        }
    }

    public sealed class TimeZoneSync : ServerTask
    {
        public TimeZoneSync(DatabaseManager databaseManager) : base(databaseManager)
        {
        }
    }

    /// <summary>
    /// The database sync worker: made as a required startup step, prepared, handed the licence
    /// manager once the database is connected, then started.
    /// </summary>
    public sealed class DatabaseSyncWorker : ServerTask
    {
        public DatabaseSyncWorker(DatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public bool IsPrepared { get; private set; }

        public LicenseManager2 LicenseKeyManager { get; set; }

        public void Prepare()
        {
            IsPrepared = true;
        }
    }

    /// <summary>The server's event archiver: one instance, made on the data store, started and stopped by the server.</summary>
    public sealed class EventArchiver : ServerTask
    {
        private EventArchiver(DatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public static EventArchiver Current { get; private set; }

        public static void CreateInstance(DatabaseManager databaseManager)
        {
            Current = new EventArchiver(databaseManager);
        }
    }

    /// <summary>The server's configuration watcher: one instance, set up on the data store, started and stopped by the server.</summary>
    public sealed class ConfigWatcher : ServerTask
    {
        private ConfigWatcher(DatabaseManager databaseManager, bool flag) : base(databaseManager)
        {
            Flag = flag;
        }

        public static ConfigWatcher Current { get; private set; }

        /// <summary>The server passes true; its meaning is not set out by the caller.</summary>
        public bool Flag { get; private set; }

        public static void Configure(DatabaseManager databaseManager, bool flag)
        {
            Current = new ConfigWatcher(databaseManager, flag);
        }
    }

    /// <summary>The server's cache warmer: made on the data store, warmed once the database is up, disposed at shutdown.</summary>
    public sealed class CacheWarmer : System.IDisposable
    {
        private CacheWarmer(DatabaseManager databaseManager)
        {
            DatabaseManager = databaseManager;
        }

        public static CacheWarmer Current { get; private set; }

        public DatabaseManager DatabaseManager { get; private set; }

        public bool IsWarm { get; private set; }

        public static void CreateInstance(DatabaseManager databaseManager)
        {
            Current = new CacheWarmer(databaseManager);
        }

        public void Warm()
        {
            IsWarm = true;
        }

        public void Dispose()
        {
            IsWarm = false;
        }
    }

    /// <summary>The server's traffic counter, set up once on the data store.</summary>
    public static class TrafficCounter
    {
        public static DatabaseManager DatabaseManager { get; private set; }

        public static void Init(DatabaseManager databaseManager)
        {
            DatabaseManager = databaseManager;
        }
    }

    /// <summary>The server's startup checks: set up on the data store and the licence manager, shut down with the server.</summary>
    public sealed class StartupChecks
    {
        private StartupChecks(DatabaseManager databaseManager, LicenseManager2 licenseManager)
        {
            DatabaseManager = databaseManager;
            LicenseManager = licenseManager;
        }

        public static StartupChecks Instance { get; private set; }

        public DatabaseManager DatabaseManager { get; private set; }

        public LicenseManager2 LicenseManager { get; private set; }

        public bool IsShutDown { get; private set; }

        public static void Init(DatabaseManager databaseManager, LicenseManager2 licenseManager)
        {
            Instance = new StartupChecks(databaseManager, licenseManager);
        }

        public void Shutdown()
        {
            IsShutDown = true;
        }
    }
}
