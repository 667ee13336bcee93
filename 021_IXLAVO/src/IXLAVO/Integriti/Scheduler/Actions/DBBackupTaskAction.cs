/*
 * Backs up the Integriti database as a scheduled or alert-triggered action and records the outcome
 * as a review entry. Execute opens a session from the scheduler environment, loads this server's
 * instance, and times the backup with a stopwatch. It then builds a translated description from
 * the kind of context it was given and submits a Review whose transition and level depend on
 * whether the backup threw. Backup exceptions are caught and reported through the review and a
 * false return instead of propagating. The session is disposed on every exit from the outer try.
 */
namespace IXLAVO.Integriti.Scheduler.Actions
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Contexts;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using Scheduling;
    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml.Serialization;

    /// <summary>
    /// use this action to perform a backup on the main Integriti system database
    /// </summary>
    public class DBBackupTaskAction : TaskAction
    {
        public DBBackupTaskAction()
        {
        }

        public override TaskActionType ActionType
        {
            get
            {
                return TaskActionType.DBBackup;
            }
        }

        /// <summary>
        /// where should the server save the backup file
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("File Location")]
        public string FileLocation
        {
            get;
            set;
        }

        /// <summary>
        /// append a DateTime string onto the end of the filename
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Append Date Time")]
        public bool AppendDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// When true and the driver is MSSQL, Execute makes a second backup call with FileLocation,
        /// and ToString prefixes the translated backup label.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Include Review")]
        public bool IncludeReview
        {
            get;
            set;
        }

        /// <summary>
        /// Create a backup of the database on this server
        /// </summary>
        public override bool Execute(ContextBase context)
        {
            // Obtained before the try so that the finally below can dispose it.
            ORM.ISession session = SchedulerService.Instance.SchedulerEnvironment.GetSession();

            try
            {
                // Loaded outside the inner try, so a failure here propagates after the session is
                // disposed and is not recorded as a backup error; the server's Actor is the one
                // credited in the review.
                ServerInstance server = session.GetObject<ServerInstance>(SchedulerService.Instance.SchedulerEnvironment.Id);

                // Timing runs until Stop further down, so the reported duration also covers
                // building the description.
                Stopwatch max = Stopwatch.StartNew();
                bool error = false;

                try
                {
                    // decide the location to save the backup
                    string fileLoc = SchedulerService.Instance.SchedulerEnvironment.DriverSettings.Helper.GetDefaultBackupDirectory();
                    // Stays empty when AppendDateTime is false, so the combined path is just the
                    // default backup directory.
                    string fileNameWithDateTime = "";
                    if (AppendDateTime == true)
                    {
                        DateTime now = DateTime.Now;
                        // Day, month, four-digit year, then hour and minute with no separators;
                        // "hh" is the 12-hour clock, so 10:28 and 22:28 give the same suffix.
                        fileNameWithDateTime = now.ToString("ddMMyyyyhhmm"); // eg 28092016 1028
                    }

                    string output = System.IO.Path.Combine(fileLoc, fileNameWithDateTime);
                    // Path.Combine returns its second argument when that argument is rooted, so
                    // FileLocation only affects this path if the default backup directory is
                    // relative.
                    string outputWithExtension = System.IO.Path.Combine(FileLocation, output);

                    SchedulerService.Instance.SchedulerEnvironment.DriverSettings.Helper.BackupDatabase(outputWithExtension, true, false);

                    if (IncludeReview == true)
                    {
                        // Other database types skip this second call without any report.
                        if ((SchedulerService.Instance.SchedulerEnvironment.DriverSettings.DBType == ORM.Driver.DriverConfiguration.ProvideType.MSSQL))
                        {
                            SchedulerService.Instance.SchedulerEnvironment.DriverSettings.Helper.BackupDatabase(FileLocation, false, false);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Only the flag is kept; the exception itself does not reach the review text.
                    error = true;
                }

                StringBuilder desc = new StringBuilder();
                // The context type picks the description prefix; any other context type, or null,
                // gets no prefix.
                AlertContext ac = context as AlertContext;
                if (ac != null)
                {
                    desc.Append(FileStore.Strings.GetString("DESC_BACKUP_FROM_ALERT") + FileStore.Strings.GetString(ac.Alert.AlertDefinition?.Name) + " ");
                }
                else
                {
                    ScheduledTaskContext tc = context as ScheduledTaskContext;
                    if (tc != null)
                    {
                        desc.Append(FileStore.Strings.GetString("DESC_BACKUP_FROM_SCHEDULE_") + FileStore.Strings.GetString(tc.Task.Name) + " ");
                    }
                }
                max.Stop();
                string state = error ? FileStore.Strings.GetString("DESC_BACKUP_ERROR") : FileStore.Strings.GetString("DESC_BACKUP_COMPLETE");

                // The text names FileLocation rather than the computed output path, followed by
                // the elapsed TimeSpan.
                desc.Append(FileStore.Strings.GetString("DB_Backup_Behaviour") + " " + FileLocation + " " + state + " " + FileStore.Strings.GetString("DESC_BACKUP_TIME") + max.Elapsed);

                if (context?.Source != null)
                {
                    desc.AppendFormat(". Source: {0}", context?.Source.ToString());
                }

                // An error selects the failure transition and Critical level; otherwise the
                // success transition and Information level.
                Review review = new Review(DateTimeOffset.Now, server.Actor, error ? Review.Transitions.DatabaseBackupFailure : Review.Transitions.DatabaseBackupSuccess, (error ? Review.Levels.Critical : Review.Levels.Information), desc.ToString());
                SchedulerService.Instance.SchedulerEnvironment.SubmitReview(review);

                return !error;
            }
            finally
            {
                if (session != null)
                {
                    session.Dispose();
                }
            }
        }


        public override string ActionTypeName()
        {
            return FileStore.Strings.GetString("DBBackup");
        }


        public override string ToString()
        {
            // The label and FileLocation are joined with no separator; without IncludeReview only
            // FileLocation is returned.
            return String.Format("{0}{1}", (IncludeReview == true ? FileStore.Strings.GetString("DBBackup") : ""), FileLocation);
        }
    }
}
