/*
 * Runs database setup and repair steps through an ORM session. Execute opens a session and logger,
 * then runs ConfigureDefaults and SeedCardFormats on the same session; any exception is logged and
 * reported to the health monitor rather than rethrown. FixKeywordPartitions uses AssignPartition
 * to set each SiteKeyword's PartitionDBKey from its own or an ancestor's Partition, and saves only
 * the rows that changed. ConfigureDefaults picks its steps from the retail SKU check and from
 * whether any Operator exists yet. For trial installs it schedules two cleanup tasks through
 * ScheduleCleanupTask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects.Permissions;
using System.Linq.Expressions;
using IXLAVO.Integriti.Scheduler.Actions;

namespace Singletons
{
    public partial class AccessSetup
    {
        /// <summary>
        /// Kept for the cleanup-task methods, which use this field instead of a parameter; Execute
        /// passes this same session to both the constructor and ConfigureDefaults.
        /// </summary>
        private readonly ISession session;

        public AccessSetup(ISession session)
        {
            this.session = session;
        }
        public static void Execute(DatabaseManager context)
        {
            try
            {
                // Both the session and the logger are disposed when the block ends, including when
                // a step throws.
                using (ISession session = ConnectionExtensions.CreateISession(context))
                using (var log = AutoLogEx.CreateLogger(LogLevel.Leaks, ResourceStrings.FromMilliseconds(30098)))
                {
                    var du = new AccessSetup(session);
                    du.ConfigureDefaults(session);
                    du.SeedCardFormats(session);
                }
            }
            catch (Exception ex)
            {
                LogEx.Log(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(30145));
                // The health event is raised after the error is logged, so the failure is recorded
                // even though Execute returns normally.
                HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.UnhandledExceptionInHadronStartUp);
            }
        }
        public static void FixKeywordPartitions(DatabaseManager context)
        {
            try
            {
                using (ISession session = ConnectionExtensions.CreateISession(context))
                {
                    // All rows are read into a list before any are changed, and saving waits until
                    // every keyword has been checked.
                    var allSiteKeywords = session.CreateLinqQuery<SiteKeyword>().ToList();
                    var keywordsToFix = new List<SiteKeyword>();
                    foreach (var item in allSiteKeywords)
                    {
                        if (AssignPartition(item))
                        {
                            keywordsToFix.Add(item);
                        }
                    }
                    foreach (var item in keywordsToFix)
                    {
                        // Logs each changed keyword with its type key name and the partition key
                        // just assigned.
                        LogEx.Log(LogLevel.Info, ResourceStrings.FromMilliseconds(30208), item.ItemTypeKeyName(), item.PartitionDBKey);
                        session.Save(item);
                    }
                }
            }
            catch (Exception e)
            {
                LogEx.Log(LogLevel.Error, e, ResourceStrings.FromMilliseconds(30309));
                HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.UnhandledExceptionInHadronStartUp);
            }
        }

        /// <summary>
        /// Returns true only when PartitionDBKey was changed. A Partition points to itself. Any
        /// other keyword takes the key of the first Partition that GetAncestors yields, or 0 when
        /// none is found.
        /// </summary>
        public static bool AssignPartition(SiteKeyword task)
        {
            if (task is Partition partition)
            {
                if (partition.PartitionDBKey != partition.DBKey)
                {
                    partition.PartitionDBKey = partition.DBKey;
                    return true;
                }
                return false;
            }
            foreach (var ancestor in task.GetAncestors())
            {
                if (ancestor is Partition parentPartition)
                {
                    if (task.PartitionDBKey != parentPartition.DBKey)
                    {
                        task.PartitionDBKey = parentPartition.DBKey;
                        return true;
                    }
                    return false;
                }
            }
            // Reached only when no ancestor is a Partition, so the keyword is cleared to 0.
            if (task.PartitionDBKey != 0)
            {
                task.PartitionDBKey = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set at the start of ConfigureDefaults, before any branch runs.
        /// </summary>
        private SiteKeyword siteKeyword;
        private MenuGroup fullAccessGroup;
        private MenuGroup readOnlyGroup;
        private MenuGroup tertiaryMenu;
        private MenuGroup quaternaryMenuGroup;
        public void ConfigureDefaults(ISession session)
        {
            var isRetail = PermissionChecker.IsRetailSKU();
            // True when no Operator exists, which is taken to mean first-time setup.
            var firstPartitionIsCreation = session.CreateQuery<Operator>().Count() == 0;
            this.siteKeyword = this.GetOrCreateSiteKeyword(session);
            if (isRetail)
            {
                var retailPartitionAdminGroup = this.GetOrCreateOperatorType();
                if (firstPartitionIsCreation)
                {
                    this.GrantOperatorAccess(session, retailPartitionAdminGroup);
                }
            }
            // From here on, the work runs only on first-time setup. On retail installs the
            // non-retail block is skipped but the steps after it still run.
            if (!firstPartitionIsCreation)
            {
                return;
            }
            if (!isRetail)
            {
                var oldDefaultOperator = this.GetOrCreateOperatorType(session);
                // Passes null where the retail branch passes its operator group.
                this.GrantOperatorAccess(session, null);
                this.CreateDefaultAdminOperatorGroup();
                // The trial check is skipped when no license manager instance exists.
                if (LicenseManager2.Instance != null)
                {
                    if (LicenseManager2.Instance.IsTrialProduct())
                    {
                        this.CreateCleanupTask();
                    }
                }
            }
            this.BuildMenus();
            this.LoadCardFormats();
            this.LoadLiftTypes();
            this.EnsureAlertView();
            this.LoadUsers();
        }
        private const string DefaultAlertViewName = "Default Alert View";
        private const string MasterName = "Master";
        private void CreateCleanupTask()
        {
            var dataSourceCleanupTask = new CleanupDatabaseTaskAction
            {
                ForceUpdateScheduledTask = true,
                CleanupTypeGroup = CleanupDatabaseTaskAction.CleanupType.LowImportance
            };
            dataSourceCleanupTask.CleanupTypes.Add(LocaleEx.MappedReviewObjectType(ResourceStrings.FromMilliseconds(27300), ReviewBase.Categories.DataSource));

            var dailyTaskName = ResourceStrings.FromMilliseconds(30832);
            // An existing task with the same name is reused, so a rerun updates it instead of
            // adding a duplicate; when none is found, null makes ScheduleCleanupTask create a new
            // one.
            var taskToUpdate = this.session.CreateLinqQuery<ScheduledTask>().FirstOrDefault(t => t.Name == dailyTaskName);
            ScheduleCleanupTask(dailyTaskName, ResourceStrings.FromMilliseconds(30931), 2, dataSourceCleanupTask, taskToUpdate);

            var yearlyTaskName = ResourceStrings.FromMilliseconds(30948);
            taskToUpdate = this.session.CreateLinqQuery<ScheduledTask>().FirstOrDefault(t => t.Name == yearlyTaskName);
            // The same action object is passed again with a frequency of 366 instead of 2. The
            // first task is not affected because its action was serialized during the first call.
            ScheduleCleanupTask(yearlyTaskName, ResourceStrings.FromMilliseconds(31031), 366, dataSourceCleanupTask, taskToUpdate);
        }

        private void ScheduleCleanupTask(string taskName, string startTime,
            int dayFrequency, CleanupDatabaseTaskAction cleanupAction, ScheduledTask scheduledTaskToUpdate = null)
        {
            cleanupAction.TaskFrequencyDays = dayFrequency;
            var taskAction = new SequentialTaskAction();
            taskAction.TaskActions.Add(cleanupAction);

            var weeklyTrigger = new WeeklyTrigger();
            weeklyTrigger.Days = 1;
            weeklyTrigger.IsEnabled = true;
            // set to default sunday
            weeklyTrigger.DaysOfWeek = new List<DayOfWeek> { System.DayOfWeek.Sunday };
            DateTime now = DateTime.Now;
            // Combines today's date with the time of day parsed from startTime; for example, a
            // string that parses to 2:00 AM gives today at 02:00. The rest of startTime is
            // ignored.
            DateTime trigger = now.Date + DateTime.Parse(startTime).TimeOfDay;
            weeklyTrigger.StartDateAndTime = Conversion.DateTimeToTimestamp(trigger);

            // When scheduledTaskToUpdate is given, its name, description, schedule and action are
            // overwritten.
            var scheduledTask = scheduledTaskToUpdate ?? new ScheduledTask();
            scheduledTask.Name = Conversion.ToStorageType(taskName);
            scheduledTask.Description = Conversion.ToStorageType(ResourceStrings.FromMilliseconds(31048));
            // set schedule
            var timeTriggers = new List<TriggerBase>();
            timeTriggers.Add(weeklyTrigger);
            scheduledTask.Schedule = SerializeHelper.SerializeItem(timeTriggers);
            scheduledTask.Action = SerializeHelper.SerializeItem<TaskAction>(taskAction);
            // The task is saved before the time trigger that refers to it.
            this.session.Save(scheduledTask);
            DateTime timeNow = DateTime.Now;
            var timeTrigger = new ScheduledTimeTrigger();
            timeTrigger.ScheduledTask = scheduledTask;
            DateTimeOffset? nextFiringTime = weeklyTrigger.GetNextFiringTime(Conversion.DateTimeToTimestamp(timeNow));
            // If GetNextFiringTime returns null, Value throws after the task has already been
            // saved, so no time trigger row is written.
            timeTrigger.NextTriggerFiringTime = nextFiringTime.Value; // set trigger date based on weekly date
            this.session.Save(timeTrigger);
        }
    }
}
