/*
 * Runs a scheduled cleanup that can reduce stored review databases, review records, audit entries,
 * alerts, challenge responses, communication messages and system changes, each switched on by its
 * own flag. Execute opens one session and calls the seven DoCleanup methods in a fixed order; each
 * method returns true when it is switched off or finishes, and false after logging an exception,
 * and most submit a Review record describing the result. Record-level steps build a time window
 * from PurgeTime and DaysToPurge, narrow it with an optional serialized filter, and then work in
 * batches of at most MAX_QUERY_SIZE rows until a query returns nothing. Review export writes the
 * matching records to a CSV file in timestamp order, with a per-row signature.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Scheduling;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Scheduler task action whose public properties are the user-editable settings shown in the
    /// task editor (grouped by IRCategory), and whose Execute method applies them against the
    /// scheduler's database session.
    /// </summary>
    public class CleanupDatabaseTaskAction : TaskAction
    {
        /// <summary>
        /// Upper bound on rows fetched per batch; every purge loop and the review export page
        /// through their data in chunks of this size.
        /// </summary>
        private const int MAX_QUERY_SIZE = 1000;

        #region Constructors

        /// <summary>
        /// Defaults: review databases older than 365 months, a record window from 84 to 60 days
        /// before the run (PurgeTime 60 plus DaysToPurge 24), review purge rather than export, and
        /// obliteration rather than deactivation; every purge flag stays false until set.
        /// </summary>
        public CleanupDatabaseTaskAction()
        {
            ReviewDBPurgeBefore = 365;
            PurgeTime = 60;
            ReviewCleanupType = CleanupType.Purge;
            ReviewDBPurgeType = ReviewDatabasePurgeType.Obliterate;
            DaysToPurge = 24;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Key passed to Encryptor by GenerateSignature for the per-row signature in exported
        /// review CSV files; being a public static field, a change to it affects every instance and
        /// every later export.
        /// </summary>
        public static Guid s_exportSignatureKey = new Guid("6110b5b4-0a21-4846-9682-b395631cd707");

        public override TaskActionType ActionType
        {
            get { return TaskActionType.CleanupDatabase; }
        }

        [IRDescriptionAttribute("Select to Purge Review Databases.\r\nPurging Review Databases allows for whole Review Databases to be purged, providing better performance than Purge Review when purging all review before the specified time.\r\nDiasabled Review Databases can also be obliterated.\r\nNOTE: 'Purge Before' is not used for Purge Review Databases, 'Review Database Purge Before' should be used instead.")]
        [IRCategory("Review Database Purge")]
        [IRDisplayName("Purge Review Databases")]
        public bool PurgeReviewDatabases { get; set; }

        [IRDescriptionAttribute("Select whether to de-activate or obliterate any Review Databases that have an end date prior to 'Review Database Purge Before' months before this Task is run.\r\nDe-Activate: This option will disable any applicable Review Databases, providing an improved query time, while keeping the databases present on the system. De-activated databases must be re-enabled before they can be queried by Integriti.\r\nObliterate: This will completely remove any applicable databases from the system. This will both improve query times and free up storage space. Obliterated Review Databases cannot be recovered.")]
        [IRCategory("Review Database Purge")]
        [IRDisplayName("Review Database Purge Type")]
        public ReviewDatabasePurgeType ReviewDBPurgeType { get; set; }

        /// <summary>
        /// Counted in months, not days: DoCleanupReviewDBs subtracts it with AddMonths from the
        /// current UTC time.
        /// </summary>
        [IRDisplayName("Review Database Purge Before (Months)")]
        [IRCategory("Review Database Purge")]
        [IRDescription("Purge any Review Databases with an end date more than the selected number of months before the task is run")]
        public int ReviewDBPurgeBefore { get; set; }

        /// <summary>
        /// Controls DoCleanupReview; the kind of work done there depends on ReviewCleanupType.
        /// </summary>
        [IRDescriptionAttribute("Select to purge review records matching the selected Review filter that occurred prior to 'Purge Before' days before the task is run.\r\nDisabled Review Databases are ignored")]
        [IRCategory("Review Purge")]
        [IRDisplayName("Purge Review")]
        public bool CleanupReview { get; set; }

        [IRDescriptionAttribute("Select the type of purge to perform on review records.")]
        [IRCategory("Review Purge")]
        [IRDisplayName("Review Purge Type")]
        public CleanupType ReviewCleanupType { get; set; }

        [IRDescriptionAttribute("Select the folder location on the Integriti server to store exported review.")]
        [IRCategory("Review Purge")]
        [FilePath(ShowFolderEditor = true)]
        [IRDisplayName("Review Export Location")]
        public string ReviewExportLocation { get; set; }

        [IRDescriptionAttribute("Select a file name for the file to store exported review in.")]
        [IRCategory("Review Purge")]
        [IRDisplayName("Exported Review File Name")]
        public string ReviewExportFilename { get; set; }

        /// <summary>
        /// When true, the export file name gains a suffix in the form _yyyy-MM-dd_HH-mm-ss-fff
        /// built from local time, so each run writes a separate file.
        /// </summary>
        [IRDescriptionAttribute("Select whether to append the date and time each export is performed to the end of the given file name when exporting Review.")]
        [IRCategory("Review Purge")]
        [IRDisplayName("Append Date Time to File Name")]
        public bool ReviewExportAppendDateTime { get; set; }

        /// <summary>
        /// Only the first batch of a run can overwrite; later batches in the same run always
        /// append, and a new or overwritten file gets a header row.
        /// </summary>
        [IRDescriptionAttribute("Select whether to overwrite the contents of any existing files with the same name when Review is exported.\r\nIf set to false, newly exported Review will be appended to the end of any existing files with the same file name.")]
        [IRCategory("Review Purge")]
        [IRDisplayName("Overwrite Existing File")]
        public bool ReviewExportOverwriteExistingFile { get; set; }

        /// <summary>
        /// Flags enum so PurgeAndExport is the bitwise union 3; DoCleanupReview uses an exact match
        /// on Purge to choose counting only, and HasFlag(Purge) inside the export branch to decide
        /// whether to purge as well.
        /// </summary>
        [Flags]
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CleanupType
        {
            [IRDescription("Purge")]
            Purge = 1,
            [IRDescription("Export to CSV")]
            Export = 2,
            [IRDescription("Purge and Export to CSV")]
            PurgeAndExport = (Purge | Export)
        }

        /// <summary>
        /// Chooses which scheduler-environment count method DoCleanupReviewDBs calls and which verb
        /// appears in its Review message.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ReviewDatabasePurgeType
        {
            [IRDescription("De-Activate")]
            Deactivate,
            [IRDescription("Obliterate")]
            Obliterate
        }

        /// <summary>
        /// Persisted form of ReviewFilter; the FilterExpression property is marked XmlIgnore, so
        /// this string is what XmlSerializer stores and reloads.
        /// </summary>
        public string ReviewFilterSerialized { get; set; }

        [IRDescriptionAttribute("Optional Review filter to limit which Review will be purged.")]
        [IRCategory("Review Purge")]
        [XmlIgnore]
        [IRDisplayName("Optional Review Filter")]
        public FilterExpression ReviewFilter
        {
            // Each read deserializes a new FilterExpression from the stored string, so changes
            // made to the returned object are lost unless it is assigned back through the setter.
            get
            {
                if (string.IsNullOrEmpty(ReviewFilterSerialized))
                {
                    return null;
                }

                return SerializeHelper.DeserializeItem<FilterExpression>(ReviewFilterSerialized);
            }
            set
            {
                // Assigning the filter re-serializes it at once; the matching getters for the
                // other filters below follow the same pattern.
                ReviewFilterSerialized = SerializeHelper.SerializeItem(value);
            }
        }

        [IRDisplayName("Purge Audit")]
        [IRCategory("Audit Purge")]
        [IRDescriptionAttribute("Select to purge Audit entries of the selected Entity and Change types that occurred prior to 'Purge Before' days before the task is run.")]
        public bool PurgeAudit { get; set; }

        [IRCategory("Audit Purge")]
        [IRDescription("Filter the Audit entries to be purged by the Entity type of the Audit entry.")]
        [IRDisplayName("Entity Types To Purge")]
        public string AuditEntityTypesToPurge { get; set; }

        [IRDescription("Filter the Audit entries to be purged by the Change type of the Audit entry.")]
        [IRCategory("Audit Purge")]
        [IRDisplayName("Audit Change Types To Purge")]
        public string AuditChangesToPurge { get; set; }

        [IRDisplayName("Purge Alerts")]
        [IRCategory("Alert Purge")]
        [IRDescription("Select to purge Alerts matching the selected Alert filter that occurred prior to 'Purge Before' days before the task is run.")]
        public bool PurgeAlerts { get; set; }

        public string AlertFilterSerialized { get; set; }

        [XmlIgnore]
        [IRDisplayName("Optional Alert Filter")]
        [IRDescription("Optional Alert filter to limit which Alerts will be purged.")]
        [IRCategory("Alert Purge")]
        public FilterExpression AlertFilter
        {
            get
            {
                if (string.IsNullOrEmpty(AlertFilterSerialized))
                {
                    return null;
                }

                return SerializeHelper.DeserializeItem<FilterExpression>(AlertFilterSerialized);
            }
            set
            {
                AlertFilterSerialized = SerializeHelper.SerializeItem(value);
            }
        }

        [IRDescription("Select to purge Challenge Responses matching the selected Challenge Response filter that occurred prior to 'Purge Before' days before the task is run.")]
        [IRCategory("Challenge Response Purge")]
        [IRDisplayName("Purge Challenge Responses")]
        public bool PurgeChallengeResponses { get; set; }

        public string ChallengeResponseFilterSerialized { get; set; }

        [IRDescription("Optional Challenge Response filter to limit which Challenge Responses will be purged.")]
        [XmlIgnore]
        [IRDisplayName("Optional Challenge Response Filter")]
        [IRCategory("Challenge Response Purge")]
        public FilterExpression ChallengeResponseFilter
        {
            get
            {
                if (string.IsNullOrEmpty(ChallengeResponseFilterSerialized))
                {
                    return null;
                }

                return SerializeHelper.DeserializeItem<FilterExpression>(ChallengeResponseFilterSerialized);
            }
            set
            {
                ChallengeResponseFilterSerialized = SerializeHelper.SerializeItem(value);
            }
        }

        [IRCategory("Communication Message Purge")]
        [IRDisplayName("Purge Communication Messages")]
        [IRDescription("Select to purge Communication Messages matching the selected Communication Message filter that occurred prior to 'Purge Before' days before the task is run.")]
        public bool PurgeCommunicationMessages { get; set; }

        public string CommunicationMessageFilterSerialized { get; set; }

        [IRDescription("Optional Communication Message filter to limit which Communication Messages will be purged.")]
        [IRCategory("Communication Message Purge")]
        [XmlIgnore]
        [IRDisplayName("Optional Communication Message Filter")]
        public FilterExpression CommunicationMessageFilter
        {
            get
            {
                if (string.IsNullOrEmpty(CommunicationMessageFilterSerialized))
                {
                    return null;
                }

                return SerializeHelper.DeserializeItem<FilterExpression>(CommunicationMessageFilterSerialized);
            }
            set
            {
                CommunicationMessageFilterSerialized = SerializeHelper.SerializeItem(value);
            }
        }

        [IRDescription("Select to purge System Changes matching the selected System Change filter that occurred prior to 'Purge Before' days before the task is run.")]
        [IRDisplayName("Purge System Changes")]
        [IRCategory("System Change Purge")]
        public bool PurgeSystemChanges { get; set; }

        public string SystemChangeFilterSerialized { get; set; }

        [IRDescription("Optional System Change filter to limit which System Changes will be purged.")]
        [XmlIgnore]
        [IRDisplayName("Optional System Change Filter")]
        [IRCategory("System Change Purge")]
        public FilterExpression SystemChangeFilter
        {
            get
            {
                if (string.IsNullOrEmpty(SystemChangeFilterSerialized))
                {
                    return null;
                }

                return SerializeHelper.DeserializeItem<FilterExpression>(SystemChangeFilterSerialized);
            }
            set
            {
                SystemChangeFilterSerialized = SerializeHelper.SerializeItem(value);
            }
        }

        /// <summary>
        /// Upper edge of the purge window in days: only records older than now minus this value
        /// match. With the default 60, nothing from the last 60 days is touched.
        /// </summary>
        [IRCategory("Purge")]
        [IRDescriptionAttribute("Purge any of the selected entities that were generated prior to the selected number of days before the action is run.")]
        [Visibility(DbObjects.VisLevel.Detailed)]
        [IRDisplayName("Purge Before (Days)")]
        public int PurgeTime { get; set; }

        /// <summary>
        /// Width of the purge window in days, counted back from the PurgeTime edge. With PurgeTime
        /// 60 and DaysToPurge 24 the window runs from 84 days ago up to, but not including, 60 days
        /// ago.
        /// </summary>
        [Visibility(DbObjects.VisLevel.Detailed)]
        [IRDescription("")]
        [IRDisplayName("Days To Purge")]
        [IRCategory("Purge")]
        public int DaysToPurge { get; set; }

        /// <summary>
        /// Read-only text for the editor built from the current flags; it is not serialized and is
        /// recomputed on every read.
        /// </summary>
        [ReadOnly(true)]
        [DataType(DataType.MultilineText)]
        [IRDisplayName("Summary")]
        [IRCategory("Purge")]
        [Visibility(DbObjects.VisLevel.Detailed)]
        [XmlIgnore]
        public string Summary
        {
            get
            {
                // One line is added per enabled purge kind, in the same order Execute runs them.
                var summaryList = new List<string>();

                if (PurgeReviewDatabases)
                {
                    summaryList.Add("Will {0} any Review Databases that ended service more than {1} months ago".F(ReviewDBPurgeType.ToBoundTypeString(), ReviewDBPurgeBefore));
                }

                if (CleanupReview)
                {
                    summaryList.Add("Will {0} any review matching filter : {1}".F(ReviewCleanupType.ToBoundTypeString(), ReviewFilter != null ? ReviewFilter.ToString() : ""));
                }

                if (PurgeAudit)
                {
                    summaryList.Add("Will remove any Audit matching filter of EntityTypes: {0}".F(AuditEntityTypesToPurge ?? ""));
                }

                if (PurgeAlerts)
                {
                    summaryList.Add("Will remove any Alerts matching filter : {0}".F(AlertFilter != null ? AlertFilter.ToString() : ""));
                }

                if (PurgeChallengeResponses)
                {
                    summaryList.Add("Will remove any Challenge Responses matching filter : {0}".F(ChallengeResponseFilter != null ? ChallengeResponseFilter.ToString() : ""));
                }

                if (PurgeCommunicationMessages)
                {
                    summaryList.Add("Will remove any Communication Messages matching filter : {0}".F(CommunicationMessageFilter != null ? CommunicationMessageFilter.ToString() : ""));
                }

                if (PurgeSystemChanges)
                {
                    summaryList.Add("Will remove any System Changes matching filter : {0}".F(SystemChangeFilter != null ? SystemChangeFilter.ToString() : ""));
                }

                // Lines are joined with carriage returns and followed by the PurgeTime age line;
                // when no flag is set a fixed translated message is returned instead.
                if (summaryList.Any())
                {
                    return "{0}\rEntities older than {1} days".F(string.Join("\r", summaryList), PurgeTime);
                }

                return "Cleanup will not purge any data".Translate();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true only when every cleanup step returns true; the session is disposed when the
        /// using block ends, after all steps have run.
        /// </summary>
        public override bool Execute(ContextBase context)
        {
            using (var session = SchedulerService.Instance.SchedulerEnvironment.GetSession())
            {
                var server = session.GetObject<ServerInstance>(SchedulerService.Instance.SchedulerEnvironment.Id);

                // The non-short-circuit & operator makes every step run even after an earlier one
                // returns false, so one failing category does not stop the others from being
                // cleaned.
                return DoCleanupReviewDBs(session, server)
                       & DoCleanupReview(session, server)
                       & DoCleanupAudit(session, server)
                       & DoCleanupAlerts(session, server)
                       & DoCleanupChallengeResponses(session, server)
                       & DoCleanupCommunicationMessages(session, server)
                       & DoCleanupSystemChanges(session, server);
            }
        }

        /// <summary>
        /// Returns true straight away when review database purging is off; otherwise it asks the
        /// scheduler environment for a count based on the months cutoff and records that count in a
        /// Review message.
        /// </summary>
        private bool DoCleanupReviewDBs(ISession session, ServerInstance serverInstance)
        {
            if (!PurgeReviewDatabases)
                return true;

            int auditsToPurge = 0;

            try
            {
                // Cutoff is measured in UTC months: with ReviewDBPurgeBefore 12 it is one calendar
                // year before the current UTC time.
                var cleanupTime = DateTime.UtcNow.AddMonths(-ReviewDBPurgeBefore);
                // Deactivate calls GetCountBeforeDate and Obliterate calls GetCountForDate; any
                // other value leaves the count at 0.
                switch (ReviewDBPurgeType)
                {
                    case ReviewDatabasePurgeType.Deactivate:
                        auditsToPurge = SchedulerService.Instance.SchedulerEnvironment.GetCountBeforeDate(cleanupTime);
                        break;

                    case ReviewDatabasePurgeType.Obliterate:
                        auditsToPurge = SchedulerService.Instance.SchedulerEnvironment.GetCountForDate(cleanupTime);
                        break;

                    default:
                        break;
                }

                // Message puts the verb first, for example "Deactivated 3 reviewDBs" or "Deleted 3
                // reviewDBs".
                Review sc = new Review(DateTimeOffset.Now, serverInstance.Actor, ReviewBase.Transitions.CleanupReviewDBsAction, ReviewBase.Levels.Information, string.Format("{1} {0} reviewDBs", auditsToPurge, ReviewDBPurgeType == ReviewDatabasePurgeType.Deactivate ? "Deactivated" : "Deleted"), null);
                SchedulerService.Instance.SchedulerEnvironment.SubmitReview(sc);

                return true;
            }
            catch (Exception ex)
            {
                global::IXLAVO.Logging.Log.WriteException(LogLevel.Error, ex, "Review Databases Exceptioned");
                return false;
            }
        }

        /// <summary>
        /// Builds the review time window, merges the optional user filter, then either counts
        /// matches or exports them (purging as well when the Purge flag is set), and records the
        /// outcome as a Review.
        /// </summary>
        private bool DoCleanupReview(ISession session, ServerInstance serverInstance)
        {
            if (!CleanupReview)
            {
                return true;
            }

            try
            {
                // Window on TimeRealUTC: strictly before now minus PurgeTime days and at or after
                // now minus (PurgeTime + DaysToPurge) days; both bounds come from DateTime.Now.
                var cleanupFilter = new FilterExpression[]
                {
                    "TimeRealUTC".Lt(DateTime.Now.AddDays(-PurgeTime)),
                    "TimeRealUTC".Ge(DateTime.Now.AddDays(-PurgeTime - DaysToPurge))
                }.Aggregate();

                // The user filter is combined with the window through Aggregate, so a record must
                // pass both.
                if (ReviewFilter != null)
                {
                    cleanupFilter = new[] { ReviewFilter, cleanupFilter }.Aggregate();
                }

                string reviewResult = "";
                // Exact comparison: only the plain Purge value takes this branch, so Export (2)
                // and PurgeAndExport (3) both go to the export path.
                if (ReviewCleanupType == CleanupType.Purge)
                {
                    var reviewPurged = SchedulerService.Instance.SchedulerEnvironment.CountMatching(cleanupFilter);
                    reviewResult = "Purged {0} Review".F(reviewPurged);
                }
                else
                {
                    // True only for PurgeAndExport here, since plain Purge was handled above.
                    var purgeExportedReview = ReviewCleanupType.HasFlag(CleanupType.Purge);

                    // The out counts feed the message text; an exception thrown inside, including
                    // the too-many-review guard, is caught below and makes this step return false.
                    ExportReview_AndPurgeIfNeeded(session, serverInstance, cleanupFilter, purgeExportedReview, out int numPurged, out int numExported);

                    reviewResult = purgeExportedReview
                        ? "Purged {0} and exported {1} Review".F(numPurged, numExported)
                        : "Exported {0} Review".F(numExported);
                }

                Review sc = new Review(DateTimeOffset.Now, serverInstance.Actor, ReviewBase.Transitions.CleanupReviewAction, ReviewBase.Levels.Information, reviewResult, null);
                SchedulerService.Instance.SchedulerEnvironment.SubmitReview(sc);

                return true;
            }
            catch (Exception ex)
            {
                global::IXLAVO.Logging.Log.WriteException(LogLevel.Error, ex, "Review Database Exceptioned");
                return false;
            }
        }

        /// <summary>
        /// Pages through matching review in ascending UTCTimeGenerated order, appending each batch
        /// to one CSV file and optionally counting purges. Paging uses the timestamp of the last
        /// record in the previous batch as a lower bound plus a list of IDs to exclude, so records
        /// sharing that timestamp are not written twice.
        /// </summary>
        private void ExportReview_AndPurgeIfNeeded(ISession session, ServerInstance serverInstance, FilterExpression cleanupFilter, bool purgeExportedReview, out int numPurged, out int numExported)
        {
            numPurged = 0;
            numExported = 0;

            // Name of the column whose value is signed; ExportToCsv compares each property name
            // against it.
            const string signaturePropertyName = "SecurityField";

            // Column order of the CSV; each entry is a property path resolved by
            // TypeHelper.TryGetPathValue, and this array is also written as the header row.
            var propertyNames = new[]
            {
                "TimeRealUTC",
                "Transition",
                signaturePropertyName,
                "Devices",
                "Location",
                "Source",
                "InputState",
                "OutputState",
                "Level",
                "EventGroup",
                "User",
                "StatusCause",
                "StatusExplanation",
                "UtilityObject",
                "TimeLogical",
                "TimeZoneDetail",
                "RelatedEvents",
                "RelatedEvents:Item",
                "FMsEvents",
                "TriggeredSecurityEvents",
                "TriggeredSecurityEvents:Item",
                "UTCTimeGenerated",
                "Arguments",
                "Actor",
                "Text"
            };

            // Local-time suffix; without ReviewExportAppendDateTime the file name is the same on
            // every run, so overwrite or append behaviour decides what happens to older content.
            var dateTimeString = ReviewExportAppendDateTime ? DateTime.Now.ToString("_yyyy-MM-dd_HH-mm-ss-fff") : "";
            // Path.Combine throws if the export location or file name is null; that exception
            // reaches the catch in DoCleanupReview.
            var fileName = Path.Combine(ReviewExportLocation, string.Format("{0}{1}", ReviewExportFilename, dateTimeString));
            fileName = fileName + ".csv";

            // Last record of the previous batch; null before the first batch.
            Review previousLatestReview = null;
            // IDs excluded from the next query because they share the latest exported timestamp.
            List<Guid> reviewIDsToPatch = new List<Guid>();

            while (true)
            {
                // DateTime.MinValue on the first pass makes the lower bound admit every record
                // that matches the filter.
                var previousLatestTime = previousLatestReview != null ? previousLatestReview.UTCTimeGenerated : DateTime.MinValue;

                // Ge rather than Gt keeps records that share the boundary timestamp but were cut
                // off by Top; the NotExpression on reviewIDsToPatch stops the ones already written
                // from coming back.
                var cleanupReviewSet = session.CreateQuery<Review>()
                    .Where(new FilterExpression[]
                    {
                        cleanupFilter,
                        new NotExpression("ID".In(reviewIDsToPatch)),
                        "UTCTimeGenerated".Ge(previousLatestTime)
                    }.Aggregate())
                    .OrderBy("UTCTimeGenerated", SortOrder.Ascending)
                    .Top(MAX_QUERY_SIZE)
                    .List();
                if (cleanupReviewSet.Count == 0)
                    break;

                // numExported is 0 only for the first batch, so at most the first write of a run
                // overwrites and all later batches append to the same file.
                ExportToCsv(propertyNames, cleanupReviewSet, fileName, overwriteExistingFile: (numExported == 0) && ReviewExportOverwriteExistingFile, signaturePropertyName);
                numExported += cleanupReviewSet.Count;

                var latestReview = cleanupReviewSet.Last();

                // When purging, CountMatching is called with the exported batch IDs, its return
                // value is added to numPurged, and the exclusion list is emptied.
                if (purgeExportedReview)
                {
                    numPurged += SchedulerService.Instance.SchedulerEnvironment.CountMatching(cleanupReviewSet.Select(r => r.ID).ToList());

                    reviewIDsToPatch.Clear();
                }
                else if (previousLatestReview != null && latestReview.UTCTimeGenerated == previousLatestReview.UTCTimeGenerated)
                {
                    // The latest time stamp did not move on, so keep excluding the review already exported at that time
                    reviewIDsToPatch.AddRange(cleanupReviewSet.Where(r => r.UTCTimeGenerated == latestReview.UTCTimeGenerated).Select(r => r.ID));
                }
                else
                {
                    // Fresh exclusion list holding only IDs at the newest timestamp. Example: a
                    // batch ending with three records at time T makes the next query start at T
                    // and skip those three IDs.
                    reviewIDsToPatch = cleanupReviewSet.Where(r => r.UTCTimeGenerated == latestReview.UTCTimeGenerated).Select(r => r.ID).ToList();
                }

                //  If this loop ended on the same review as the last loop, there are too many review to export using this filter
                if (previousLatestReview != null && latestReview.ID == previousLatestReview.ID)
                {
                    // Stops paging when a batch ends on the same record as the one before, since
                    // the next query would return the same batch again and the loop would never
                    // end.
                    throw new Exception(string.Format("There are too many review at the time stamp of review '{0}' to successfully export review using Integriti Tasks. Use a less restrictive filter", previousLatestReview.ID.ToString()));
                }

                previousLatestReview = latestReview;
            }

            // A second Review naming the file is submitted only when something was exported.
            if (numExported > 0)
            {
                Review sc = new Review(DateTimeOffset.Now, serverInstance.Actor, ReviewBase.Transitions.CleanupReviewAction, ReviewBase.Levels.Information, string.Format("Exported {0} Review to {1}", numExported, fileName), null);
                SchedulerService.Instance.SchedulerEnvironment.SubmitReview(sc);
            }
        }

        /// <summary>
        /// Returns the Encryptor output for the given text under s_exportSignatureKey with the
        /// "ExportSignature" label; ExportToCsv calls it once per row.
        /// </summary>
        public string GenerateSignature(string toEncrypt)
        {
            return new Encryptor(s_exportSignatureKey).Encrypt(toEncrypt, "ExportSignature", null);
        }

        /// <summary>
        /// Converts each object to one CSV row in propertyNames order plus a trailing signature
        /// field, then writes or appends all rows in one file operation.
        /// </summary>
        private void ExportToCsv(string[] propertyNames, IEnumerable<DBObject> objectsToBackup, string path, bool overwriteExistingFile, string signaturePropertyName)
        {
            object propValue = null;
            var outputList = new List<string>();

            foreach (var databaseObject in objectsToBackup)
            {
                var signature = "";

                var line = new List<string>();
                foreach (var propName in propertyNames)
                {
                    // A path that cannot be resolved and a null value both become an empty string,
                    // so every row has the same number of fields.
                    if (!Utilities.TypeHelper.TryGetPathValue(databaseObject, propName, out propValue) || propValue == null)
                    {
                        propValue = "";
                    }

                    // DateTime and DateTimeOffset values are formatted with one fixed pattern so
                    // the CSV does not depend on the server culture's date format.
                    if (propValue is DateTime)
                    {
                        var v = (DateTime)propValue;
                        propValue = v.ToString("yyyy-MM-dd:hh-mm-ss.fff");
                    }
                    else if (propValue is DateTimeOffset)
                    {
                        var v = (DateTimeOffset)propValue;
                        propValue = v.ToString("yyyy-MM-dd:hh-mm-ss.fff");
                    }

                    // The signature covers only the formatted value of the signature column; if no
                    // column has that name the signature stays empty.
                    if (string.Equals(propName, signaturePropertyName))
                    {
                        signature = GenerateSignature(propValue.ToString());
                    }

                    line.Add(propValue.ToString());
                }

                // The signature is added after all named columns, so each data row has one field
                // more than the header row.
                line.Add(signature);
                outputList.Add(CsvHelper.ToCsvLine(line));
            }

            // An empty batch writes nothing, so no header-only file is created.
            if (outputList.Count() > 0)
            {
                // The header goes in only when the file is replaced or newly created; appending to
                // an existing file adds rows without a header.
                if (overwriteExistingFile || !File.Exists(path))
                {
                    outputList.Insert(0, CsvHelper.ToCsvLine(propertyNames));
                    File.WriteAllLines(path, outputList);
                }
                else
                {
                    // Appending assumes the existing file already has the same column layout.
                    File.AppendAllLines(path, outputList);
                }
            }
        }

        /// <summary>
        /// When PurgeAudit is set, repeatedly selects up to MAX_QUERY_SIZE matching audit entry IDs
        /// and deletes them by ID with batched SQL until the query returns none, then records the
        /// total.
        /// </summary>
        private bool DoCleanupAudit(ISession session, ServerInstance serverInstance)
        {
            try
            {
                if (PurgeAudit)
                {
                    // Same window as the other steps but on UTCTimeGenerated: with defaults,
                    // entries from 84 days ago up to 60 days ago.
                    var cleanupFilter = new FilterExpression[]
                {
                        "UTCTimeGenerated".Lt(DateTime.Now.AddDays(-PurgeTime)),
                        "UTCTimeGenerated".Ge(DateTime.Now.AddDays(-PurgeTime - DaysToPurge))
                }.Aggregate();

                    if (!string.IsNullOrEmpty(AuditEntityTypesToPurge))
                    {
                        // Spaces are removed before splitting, so "Door, Area" becomes the entity
                        // types "Door" and "Area"; every listed name is kept as given.
                        var entityTypesToPurge = AuditEntityTypesToPurge.Replace(" ", "").Split(',');

                        cleanupFilter = new[]
                        {
                        cleanupFilter,
                        "EntityType".In(entityTypesToPurge)
                    }.Aggregate();
                    }

                    if (!string.IsNullOrEmpty(AuditChangesToPurge))
                    {
                        // Each comma-separated item must parse as an integer; a non-numeric item
                        // makes int.Parse throw, which ends this step with a logged error and
                        // false. Integers not defined in AuditChangeType are dropped from the
                        // filter.
                        var changeTypesToPurge = AuditChangesToPurge.Split(',').Select(c => int.Parse(c)).Where(ac => Enum.IsDefined(typeof(AuditChangeType), ac)).Cast<AuditChangeType>();

                        cleanupFilter = new[]
                        {
                        cleanupFilter,
                        "ChangeType".In(changeTypesToPurge)
                    }.Aggregate();
                    }

                    int numPurged = 0;
                    while (true)
                    {
                        // Each pass queries the filter afresh, so the loop depends on the delete
                        // below removing those rows; otherwise the same IDs would come back on the
                        // next pass.
                        List<long> auditEntries = session.CreateQuery<AuditEntry>().Where(cleanupFilter).Top(MAX_QUERY_SIZE).Project("ID").OfType<long>().ToList();

                        if (auditEntries.Count == 0)
                            break;

                        // Deletes the selected IDs through parameterized batched SQL rather than
                        // loading full objects.
                        var deletedAuditEntryCount = session.ExecuteBatchedSql("DELETE FROM [AuditEntry] WHERE ID = ?", auditEntries.ToList());

                        // A mismatch between rows deleted and IDs selected throws, which ends the
                        // loop and the step with false; entries already deleted in earlier batches
                        // stay deleted.
                        if (deletedAuditEntryCount != auditEntries.Count)
                        {
                            throw new Exception("Audits Purged != Audits Selected for Purging");
                        }

                        numPurged += deletedAuditEntryCount;
                    }

                    var sc = new Review(DateTimeOffset.Now, serverInstance.Actor, ReviewBase.Transitions.CleanupAuditAction, ReviewBase.Levels.Information, string.Format("Removed {0} Audits", numPurged), null);
                    SchedulerService.Instance.SchedulerEnvironment.SubmitReview(sc);
                }

                return true;
            }
            catch (Exception ex)
            {
                global::IXLAVO.Logging.Log.WriteException(LogLevel.Error, ex, "Audit Exceptioned");
                return false;
            }
        }

        /// <summary>
        /// When PurgeAlerts is set, deletes matching alerts in batches, removing their location and
        /// device rows before the alert rows, then records the total removed.
        /// </summary>
        private bool DoCleanupAlerts(ISession session, ServerInstance serverInstance)
        {
            try
            {
                if (PurgeAlerts)
                {
                    int numPurged = 0;

                    // Window on TimeStart built from DateTimeOffset.Now, so both edges carry the
                    // local offset.
                    var cleanupFilter = new[]
                        {
                            "TimeStart".Lt(DateTimeOffset.Now.AddDays(-PurgeTime)),
                            "TimeStart".Ge(DateTimeOffset.Now.AddDays(-PurgeTime - DaysToPurge))
                    }.Aggregate();

                    if (AlertFilter != null)
                    {
                        cleanupFilter = new[] { AlertFilter, cleanupFilter }.Aggregate();
                    }

                    while (true)
                    {
                        // IDs are projected as Guid; values of any other type are dropped by
                        // OfType.
                        List<Guid> batchedAlertGuids = session.CreateQuery<Alert>().Where(cleanupFilter).Top(MAX_QUERY_SIZE).Project("ID").OfType<Guid>().ToList();

                        if (batchedAlertGuids.Count == 0)
                            break;

                        // Location and device rows are deleted with the same alert IDs before the
                        // Alert rows, and their counts are not checked.
                        session.ExecuteBatchedSql("DELETE FROM [AlertLocation] WHERE ID = ?", batchedAlertGuids);
                        session.ExecuteBatchedSql("DELETE FROM [AlertDevice] WHERE ID = ?", batchedAlertGuids);
                        int AlertCount = session.ExecuteBatchedSql("DELETE FROM [Alert] WHERE ID = ?", batchedAlertGuids);

                        // Only the Alert row count is compared with the number of selected IDs; a
                        // mismatch throws and the step returns false.
                        if (AlertCount != batchedAlertGuids.Count)
                        {
                            throw new Exception("Alert Records Purged are unequal in the Alert, Device and Location Database tables.");
                        }

                        numPurged += AlertCount;

                    }

                    Review sc = new Review(DateTimeOffset.Now, serverInstance.Actor, ReviewBase.Transitions.CleanupAlertsAction, ReviewBase.Levels.Information, string.Format("Removed {0} Alerts", numPurged), null);
                    SchedulerService.Instance.SchedulerEnvironment.SubmitReview(sc);
                }

                return true;
            }
            catch (Exception ex)
            {
                global::IXLAVO.Logging.Log.WriteException(LogLevel.Error, ex, "Alerts Exceptioned");
                return false;
            }

        }

        /// <summary>
        /// When PurgeChallengeResponses is set, deletes matching challenge responses in batches by
        /// ID and records the total removed.
        /// </summary>
        private bool DoCleanupChallengeResponses(ISession session, ServerInstance serverInstance)
        {
            try
            {
                if (PurgeChallengeResponses)
                {
                    int numPurged = 0;

                    // Window on the Time property using DateTimeOffset.Now, with the same
                    // PurgeTime and DaysToPurge arithmetic as the other steps.
                    var cleanupFilter = new[]
                        {
                            "Time".Lt(DateTimeOffset.Now.AddDays(-PurgeTime)),
                            "Time".Ge(DateTimeOffset.Now.AddDays(-PurgeTime - DaysToPurge))
                    }.Aggregate();

                    if (ChallengeResponseFilter != null)
                    {
                        cleanupFilter = new[] { ChallengeResponseFilter, cleanupFilter }.Aggregate();
                    }

                    while (true)
                    {
                        // Each pass selects at most MAX_QUERY_SIZE Guid IDs; the loop ends when
                        // none match.
                        List<Guid> batchedChallengeResponseGuids = session.CreateQuery<ChallengeResponse>().Where(cleanupFilter).Top(MAX_QUERY_SIZE).Project("ID").OfType<Guid>().ToList();

                        if (batchedChallengeResponseGuids.Count == 0)
                            break;

                        var deletedChallengeResponseCount = session.ExecuteBatchedSql("DELETE FROM [ChallengeResponse] WHERE ID = ?", batchedChallengeResponseGuids);

                        if (deletedChallengeResponseCount != batchedChallengeResponseGuids.Count)
                        {
                            throw new Exception("ChallengeResponse Records Purged != ChallengeResponse Records Selected for Purging");
                        }

                        numPurged += deletedChallengeResponseCount;

                    }

                    Review sc = new Review(DateTimeOffset.Now, serverInstance.Actor, ReviewBase.Transitions.CleanupChallengeResponsesAction, ReviewBase.Levels.Information, string.Format("Removed {0} ChallengeResponses", numPurged), null);
                    SchedulerService.Instance.SchedulerEnvironment.SubmitReview(sc);
                }

                return true;
            }
            catch (Exception ex)
            {
                global::IXLAVO.Logging.Log.WriteException(LogLevel.Error, ex, "Challenge Responses Exceptioned");
                return false;
            }
        }

        /// <summary>
        /// When PurgeCommunicationMessages is set, deletes matching messages in batches of long IDs
        /// and records the total removed.
        /// </summary>
        private bool DoCleanupCommunicationMessages(ISession session, ServerInstance serverInstance)
        {
            try
            {
                if (PurgeCommunicationMessages)
                {
                    int numPurged = 0;

                    // Window on Time using DateTime.Now: with defaults, messages from 84 days ago
                    // up to 60 days ago.
                    var cleanupFilter = new[]
                        {
                            "Time".Lt(DateTime.Now.AddDays(-PurgeTime)),
                            "Time".Ge(DateTime.Now.AddDays(-PurgeTime - DaysToPurge))
                    }.Aggregate();

                    if (CommunicationMessageFilter != null)
                    {
                        cleanupFilter = new[] { CommunicationMessageFilter, cleanupFilter }.Aggregate();
                    }

                    while (true)
                    {
                        // Selection and deletion repeat until the filter matches nothing; a count
                        // mismatch throws and the step returns false.
                        List<long> batchedCommunicationMessages = session.CreateQuery<CommunicationMessage>().Where(cleanupFilter).Top(MAX_QUERY_SIZE).Project("ID").OfType<long>().ToList();

                        if (batchedCommunicationMessages.Count == 0)
                            break;

                        var deletedCommunicationMessageCount = session.ExecuteBatchedSql($"DELETE FROM [CommunicationMessage] WHERE ID = ?", batchedCommunicationMessages);

                        if (deletedCommunicationMessageCount != batchedCommunicationMessages.Count)
                        {
                            throw new Exception("CommunicationMessage Records Purged != CommunicationMessage Selected for Purging");
                        }

                        numPurged += deletedCommunicationMessageCount;
                    }

                    Review sc = new Review(DateTimeOffset.Now, serverInstance.Actor, ReviewBase.Transitions.CleanupCommunicationMessagesAction, ReviewBase.Levels.Information, string.Format("Removed {0} Communication Messages", numPurged), null);

                    SchedulerService.Instance.SchedulerEnvironment.SubmitReview(sc);
                }

                return true;
            }
            catch (Exception ex)
            {
                global::IXLAVO.Logging.Log.WriteException(LogLevel.Error, ex, "Communication Messages Exceptioned");
                return false;
            }
        }

        /// <summary>
        /// When PurgeSystemChanges is set, selects SystemChangeDetails IDs in batches and deletes
        /// rows with those IDs from the SystemChange table until none match.
        /// </summary>
        private bool DoCleanupSystemChanges(ISession session, ServerInstance serverInstance)
        {
            try
            {
                if (PurgeSystemChanges)
                {
                    int numPurged = 0;

                    var cleanupFilter = new[]
                        {
                            "Time".Lt(DateTime.Now.AddDays(-PurgeTime)),
                            "Time".Ge(DateTime.Now.AddDays(-PurgeTime - DaysToPurge))
                    }.Aggregate();

                    if (SystemChangeFilter != null)
                    {
                        cleanupFilter = new[] { SystemChangeFilter, cleanupFilter }.Aggregate();
                    }

                    while (true)
                    {
                        // The query runs against SystemChangeDetails, while the delete below
                        // targets the SystemChange table with the same IDs.
                        List<Guid> batchedSystemChangeDetailIDs = session.CreateQuery<SystemChangeDetails>().Where(cleanupFilter).Top(MAX_QUERY_SIZE).Project("ID").OfType<Guid>().ToList();

                        if (batchedSystemChangeDetailIDs.Count == 0)
                            break;

                        // The count check after this depends on each selected ID deleting exactly
                        // one SystemChange row.
                        var deletedSystemChangeCount = session.ExecuteBatchedSql($"DELETE FROM [SystemChange] WHERE ID = ?", batchedSystemChangeDetailIDs);

                        if (deletedSystemChangeCount != batchedSystemChangeDetailIDs.Count)
                        {
                            throw new Exception("SystemChange Records Purged != SystemChange Selected for Purging");
                        }

                        numPurged += deletedSystemChangeCount;
                    }

                    // Unlike the other steps, a Review is submitted here only when at least one
                    // row was removed.
                    if (numPurged > 0)
                    {
                        var sc = new Review(DateTimeOffset.Now, serverInstance.Actor, ReviewBase.Transitions.CleanupCommunicationMessagesAction, ReviewBase.Levels.Information, string.Format("Removed {0} System Changes", numPurged), null);
                        SchedulerService.Instance.SchedulerEnvironment.SubmitReview(sc);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                global::IXLAVO.Logging.Log.WriteException(LogLevel.Error, ex, "System Changes Exceptioned");
                return false;
            }
        }

        /// <summary>
        /// Display name for this action type, translated for the current language.
        /// </summary>
        public override string ActionTypeName()
        {
            return "Cleanup Database".Translate();
        }

        /// <summary>
        /// Short description built from the same flags as Summary, in the same order, but without
        /// filter details.
        /// </summary>
        public override string ToString()
        {
            var summaryList = new List<string>();

            if (PurgeReviewDatabases)
            {
                summaryList.Add("Removing any Review Databases older than {0} months old".F(ReviewDBPurgeBefore));
            }

            if (CleanupReview)
            {
                summaryList.Add("Removing any Review records".Translate());
            }

            if (PurgeAudit)
            {
                summaryList.Add("Removing any Audits".Translate());
            }

            if (PurgeAlerts)
            {
                summaryList.Add("Removing any Alerts".Translate());
            }

            if (PurgeChallengeResponses)
            {
                summaryList.Add("Removing any Challenge Responses".Translate());
            }

            if (PurgeCommunicationMessages)
            {
                summaryList.Add("Removing any Communication Messages".Translate());
            }

            if (PurgeSystemChanges)
            {
                summaryList.Add("Removing any System Changes".Translate());
            }

            if (summaryList.Any())
            {
                // Parts are joined with "; " and followed by PurgeTime and DaysToPurge; for
                // example, with only PurgeAlerts set and the defaults, the text names alert
                // removal with values 60 and 24.
                return "Cleanup will perform these actions: {0} based on PurgeBefore {1} and CleanupTime {2}".F(
                    string.Join("; ", summaryList), PurgeTime, DaysToPurge);
            }

            return "Cleanup will not purge any data".Translate();
        }

        #endregion
    }
}
