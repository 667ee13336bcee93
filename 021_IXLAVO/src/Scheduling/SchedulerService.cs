/*
 * Holds the scheduler's process-wide state: the service context, a synchronous request manager
 * built over its messaging, a shutdown flag and the ScheduledTaskDispatcher. Initialize must run
 * before Instance is read, because Instance returns null until then, and each call replaces the
 * previous object. Start then creates the dispatcher and Shutdown tears it down.
 */
#pragma warning disable 1591

namespace Scheduling
{
    using System;
    
    /// <summary>
    /// This is only designed to be used by the Scheduler.
    /// A Singleton class for containing globally useful variables and objects.
    /// </summary>
    public sealed class SchedulerService
    {
        private static SchedulerService instance;
        
        private IServiceContext schedulerEnvironment;
        
        private global::IXLAVO.ORM.SynchronousRequestManager messageSync;
        
        private bool shuttingDown;
        
        private ScheduledTaskDispatcher schedulerInstance;
        
        private SchedulerService(IServiceContext environment)
        {
            SchedulerEnvironment = environment;
            // Created after the context is stored, because it reads
            // SchedulerEnvironment.Messaging.
            MessageSync = new global::IXLAVO.ORM.SynchronousRequestManager(SchedulerEnvironment.Messaging);
        }
        
        public static SchedulerService Instance
        {
            get
            {
                return instance;
            }
        }
        
        public static void Initialize(IServiceContext environment)
        {
            // Not locked, and a second call replaces the earlier instance.
            instance = new SchedulerService(environment);
        }
        
        public IServiceContext SchedulerEnvironment
        {
            get
            {
                return schedulerEnvironment;
            }
            set
            {
                schedulerEnvironment = value;
            }
        }
        
        public global::IXLAVO.ORM.SynchronousRequestManager MessageSync
        {
            get
            {
                return messageSync;
            }
            private set
            {
                messageSync = value;
            }
        }
        
        public bool ShuttingDown
        {
            get
            {
                return shuttingDown;
            }
            set
            {
                shuttingDown = value;
            }
        }
        
        public ScheduledTaskDispatcher SchedulerInstance
        {
            get
            {
                return schedulerInstance;
            }
            set
            {
                schedulerInstance = value;
            }
        }
        
        public void Start()
        {
            SchedulerInstance = new ScheduledTaskDispatcher();
            // Each call to Start replaces SchedulerInstance with a new dispatcher before asking it
            // to process due tasks.
            SchedulerInstance.ProcessDueTasks();
        }
        
        public void Shutdown()
        {
            try
            {
                // Set before anything is disposed, so the flag is already true even if a later
                // step throws.
                ShuttingDown = true;
                MessageSync.Dispose();
                SchedulerInstance.UnsubscribeTriggerEvents();
            }
            catch (Exception ex)
            {
                // Any failure, including a null SchedulerInstance when Start never ran, is logged
                // and not rethrown, and the steps after the failing one are skipped.
                global::IXLAVO.Logging.Log.WriteException(global::IXLAVO.Logging.LogLevel.Important, ex, StringResourceReader.ReadString(816));
            }
        }
    }
}
