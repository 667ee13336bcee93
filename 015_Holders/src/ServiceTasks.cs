using Singletons;

namespace Holders
{
    // The coordinator's background tasks. Their callers only build each one on the data store and
    // start and stop it (ControllerCoordinator's constructor, Initialize, Start and Stop); what
    // each does while running is not set out by them.

    /// <summary>A task of the coordinator bound to the server's data store, started and stopped with it.</summary>
    public abstract class CoordinatorTask
    {
        protected CoordinatorTask(DatabaseManager databaseManager)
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

    public sealed class ZoneTask : CoordinatorTask
    {
        public ZoneTask(DatabaseManager databaseManager) : base(databaseManager)
        {
        }
    }

    public sealed class UpdateTask : CoordinatorTask
    {
        public UpdateTask(DatabaseManager databaseManager) : base(databaseManager)
        {
        }
    }

    public sealed class LicenseSyncTask : CoordinatorTask
    {
        public LicenseSyncTask(DatabaseManager databaseManager) : base(databaseManager)
        {
        }
    }

    public sealed class DiscoverySyncTask : CoordinatorTask
    {
        public DiscoverySyncTask(DatabaseManager databaseManager) : base(databaseManager)
        {
        }

        /// <summary>The licence manager the coordinator hands over before starting the task.</summary>
        public LicenseManager2 LicenseService { get; private set; }

        public void SetLicenseService(LicenseManager2 licenseService)
        {
            LicenseService = licenseService;
        }
    }

    /// <summary>The server's schedule service: one instance, made on the data store, started and stopped by the coordinator.</summary>
    public sealed class ScheduleService : CoordinatorTask
    {
        private ScheduleService(DatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public static ScheduleService Instance { get; private set; }

        public static void CreateInstance(DatabaseManager databaseManager)
        {
            Instance = new ScheduleService(databaseManager);
        }
    }

    /// <summary>The server's trigger service: one instance, made on the data store, started and stopped by the coordinator.</summary>
    public sealed class TriggerService : CoordinatorTask
    {
        private TriggerService(DatabaseManager databaseManager, bool flag) : base(databaseManager)
        {
            Flag = flag;
        }

        public static TriggerService Instance { get; private set; }

        /// <summary>The coordinator passes false; its meaning is not set out by the caller.</summary>
        public bool Flag { get; private set; }

        public static void Initialize(DatabaseManager databaseManager, bool flag)
        {
            Instance = new TriggerService(databaseManager, flag);
        }
    }
}
