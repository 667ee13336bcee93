/*
 * Routes batches of reviews to database updates, change broadcasts and registered handlers, and
 * batches the resulting "review inserted" notifications. ProcessReviews handles each review in
 * order. It runs at most one response method, then the inactive-card check, which can queue an
 * extra review through the lazily built Loader, and then every handler. Each batch's count and
 * time span are merged into one pending message under m_reviewSyncLock, and a debounced
 * SendReviewInsertedMessage later swaps that message out and broadcasts it. Each send is recorded
 * in a one-hour history that GetRecentCount sums. Derived classes supply storage through the
 * abstract members, while the settings level lives in a Settings row and archived dumpster reviews
 * are selected by fiscal quarter end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading;
using IXLAVO.Util;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes;
using Microsoft.Win32;

namespace Singletons
{
    /// <summary>
    /// Derived classes supply the storage-specific members; this base owns review dispatch,
    /// notification batching, settings-level access and dumpster selection. Dispose releases
    /// RAMCache, both throttles and any disposable handlers.
    /// </summary>
    public abstract class ReviewCacheBase : IDisposable
    {
        public static DateTime MinimumDate = new DateTime(1754, 1, 1);
        /// <summary>
        /// Captured once, in UTC, when the class's static fields are initialized, so every instance
        /// sees the same value.
        /// </summary>
        protected static DateTime InitialTimestamp = DateTime.UtcNow;

        /// <summary>
        /// Used only through Debounce for SendReviewInsertedMessage; its interval is read from the
        /// registry once, in the constructor.
        /// </summary>
        private ThrottledAction reviewInsertedThrottle;
        /// <summary>
        /// Used only for the Location broadcast in Response_ChangeUserStateLocationEntity; the
        /// LocationState broadcast beside it is sent immediately.
        /// </summary>
        private ThrottledAction locationNoticeThrottle;
        private DatabaseManager serverConnection;
        /// <summary>
        /// ExecutionAndPublication makes concurrent first readers of Loader run CreateLoader once
        /// and share the same instance.
        /// </summary>
        private Lazy<ReviewCache2> _loader;
        /// <summary>
        /// Within this class only GetSettingsLevel assigns it; SetSettingsLevel saves a level
        /// without changing this field.
        /// </summary>
        protected SettingsLevel currentSettingsLevel;

        /// <summary>
        /// Guards m_reviewInsertedMessage and m_reviewTriggerHistory, which
        /// PurgeReviewInsertedMessage, SendReviewInsertedMessage and GetRecentCount all read and
        /// replace.
        /// </summary>
        private object m_reviewSyncLock = new object();
        /// <summary>
        /// Accumulates count and oldest/newest times from every ProcessReviews batch since the last
        /// send; SendReviewInsertedMessage replaces it with a fresh instance.
        /// </summary>
        private ReviewInsertedMessage m_reviewInsertedMessage = new ReviewInsertedMessage();
        /// <summary>
        /// One (send time, review count) pair per SendReviewInsertedMessage call, trimmed to the
        /// last 60 minutes on each send and each GetRecentCount.
        /// </summary>
        private List<(DateTimeOffset, int)> m_reviewTriggerHistory = new List<(DateTimeOffset, int)>();
        /// <summary>
        /// Called in list order for every review in ProcessReviews, so the order of Add calls in
        /// the constructor is the order handlers run.
        /// </summary>
        protected List<IReviewProcessor> reviewHandlers = new List<IReviewProcessor>();

        private object _dumpsterSchemaLock = new object();
        /// <summary>
        /// An empty string means the column list has not been built yet; read and written under
        /// _dumpsterSchemaLock.
        /// </summary>
        private string _DumpsterSchemaDebug = "";

        /// <summary>
        /// RAMCache and each handler receive this before construction finishes, and handlers are
        /// only added after serverConnection is set because they are given it.
        /// </summary>
        public ReviewCacheBase(DatabaseManager databaseManager)
        {
            serverConnection = databaseManager;
            _loader = new Lazy<ReviewCache2>(CreateLoader, LazyThreadSafetyMode.ExecutionAndPublication);
            reviewInsertedThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(GetReviewInsertedThrottleInterval()));
            locationNoticeThrottle = new ThrottledAction(TimeSpan.FromSeconds(30));
            RAMCache = new ReviewCache4(this);
            // The review handlers are registered only when the database manager reports IsServerSide;
            // otherwise ProcessReviews still updates caches and counts but notifies no handler.
            if (databaseManager.IsServerSide)
            {
                reviewHandlers.Add(new ReviewTriggerScheduler(serverConnection, this));
                reviewHandlers.Add(new ReviewAlertRefresher(serverConnection, this));
                reviewHandlers.Add(new QualificationReviewer(serverConnection, this));
                reviewHandlers.Add(new ChallengeNotifier(serverConnection, this));
                reviewHandlers.Add(new ReviewTriggerRunner(serverConnection, this));
            }
        }

        public enum SyncState
        {
            None = 0,
            Pending = 1,
            Active = 2,
            Closed = 3,
        }

        /// <summary>
        /// Stored as the Value of a Settings row; Unset (0) is also what GetSettingsLevel reports
        /// when no such row exists.
        /// </summary>
        public enum SettingsLevel
        {
            Unset = 0,
            Global = 1,
            Site = 2,
        }

        /// <summary>
        /// Reads the calling thread's name, so the result differs per thread and is null for a
        /// thread that was never named.
        /// </summary>
        public static string SchemaName { get { return Thread.CurrentThread.Name; } }

        /// <summary>
        /// The first read constructs the loader through CreateLoader, including its JoinAll call;
        /// later reads return that same instance.
        /// </summary>
        public ReviewCache2 Loader
        {
            get
            {
                return _loader.Value;
            }
        }

        internal DatabaseManager Context
        {
            get
            {
                return serverConnection;
            }
        }

        public ReviewCache4 RAMCache { get; private set; }

        /// <summary>
        /// Loads the review store at server start: its settings and archives, as WriteSettings does.
        /// </summary>
        public void Load(ISession session)
        {
            WriteSettings(session);
        }

        /// <summary>
        /// Storage-specific operations below are implemented by derived classes; this class calls
        /// WriteSettings, StoreDumpsters and FetchReviews itself.
        /// </summary>
        public abstract ICachedAnswerSession GetReviewSource();
        internal abstract string GetTableName();
        public abstract void WriteSettings(ISession session);
        public abstract void ReadSettings(ISession session);
        internal abstract bool HasPendingReviews();
        internal abstract void BeginRefresh();
        internal abstract void CompleteRefresh();
        protected abstract void InsertDumpsterReviews(IEnumerable<ReviewDB> reviews);
        protected abstract void DeleteDumpster(string dumpsterId);

        public abstract List<ReviewContext> FetchReviews(DateTime startTime, DateTime endTime);

        public abstract ReviewDB FindReviewDb(ISession session, FiscalQuarter quarter);

        public abstract void Flush();

        public abstract int CountMatching(FilterExpression filter);
        public abstract int CountByIds(List<Guid> listOfIds);
        public abstract int CountSince(DateTime startTime);

        public abstract void SaveDumpsters(ISession session, List<ReviewDB> entries);
        public abstract void StoreDumpsters(ISession session, List<ReviewDB> dumpsterItemsToDelete);

        /// <summary>
        /// Returns the registry value in milliseconds, defaulting to 350; any exception, such as a
        /// stored value that cannot be cast to int, is logged at Info level and 350 is used.
        /// </summary>
        private int GetReviewInsertedThrottleInterval()
        {
            int ms = 350;
            try { return (int)Registry.LocalMachine.GetValue(RegistryPaths.DeveloperParameters, ResourceStrings.FromMilliseconds(34028), ms); } catch (Exception e) { Log.WriteException(LogLevel.Info, e, ResourceStrings.FromMilliseconds(34091)); }
            return ms;
        }

        /// <summary>
        /// Prunes entries older than 60 minutes before summing. For example, sends of 4 reviews ten
        /// minutes ago and 7 reviews seventy minutes ago give 4. Reviews still waiting in the
        /// pending message are not counted until a send records them.
        /// </summary>
        public int GetRecentCount()
        {
            lock (m_reviewSyncLock)
            {
                m_reviewTriggerHistory.RemoveAll(_ => _.Item1 < IntegritiTime.Now.AddMinutes(-60));
                return m_reviewTriggerHistory.Sum(_ => _.Item2);
            }
        }

        public void Dispose()
        {
            // RAMCache is always created in the constructor, so it is disposed without a null
            // check, unlike the throttles.
            RAMCache.Dispose();

            if (locationNoticeThrottle != null)
            {
                locationNoticeThrottle.Dispose();
            }

            if (reviewInsertedThrottle != null)
            {
                reviewInsertedThrottle.Dispose();
            }

            foreach (IDisposable handler in reviewHandlers.OfType<IDisposable>())
            {
                handler.Dispose();
            }
        }

        /// <summary>
        /// A failure inside one handler is logged and the remaining handlers still run; any other
        /// failure stops the loop and is logged with reviewActionID. The batch is still passed to
        /// PurgeReviewInsertedMessage after either kind of failure.
        /// </summary>
        internal void ProcessReviews(List<Review> reviewList, int reviewActionID)
        {
            ReviewInsertedMessage reviewInsertedMessage = new ReviewInsertedMessage();

            try
            {
                // Set before the loop, so the notification reports the whole list even if
                // processing stops partway through.
                reviewInsertedMessage.Count = reviewList.Count;

                foreach (Review review in reviewList)
                {
                    // The newest and oldest insert times across the batch are tracked here and
                    // later merged into the pending message.
                    if (review.UTCTimeInserted > reviewInsertedMessage.NewestReviewTime)
                    {
                        reviewInsertedMessage.NewestReviewTime = review.UTCTimeInserted;
                    }

                    if (review.UTCTimeInserted < reviewInsertedMessage.OldestReviewTime)
                    {
                        reviewInsertedMessage.OldestReviewTime = review.UTCTimeInserted;
                    }

                    // Only the first matching branch runs: a user-state change wins even for a
                    // CardInfo review, so such a review skips the LastUsed update; CountChanged
                    // counts as an area change only when Entity_3_ID resolves to an Area.
                    if (review.m_containsUserStateChange)
                    {
                        Response_ChangeUserStateLocationEntity(review);
                    }
                    else if (review.Type == ReviewBase.ReviewTypes.CardInfo)
                    {
                        UpdateCardLastReviewTime(review);
                    }
                    else if
                    (
                        review.Type == ReviewBase.ReviewTypes.AreaChange
                        ||
                        (review.Type == ReviewBase.ReviewTypes.CountChanged && NaturalKey.GetEntityType(review.Entity_3_ID) == EntityType.Area)
                    )
                    {
                        Response_ChangeControllerConfigCountAndLocations(review);
                    }
                    else if (ReviewBase.GrantedTransitions.Contains(review.Transition))
                    {
                        Response_CheckTransitionsAgainstCaches(review);
                    }

                    // Runs for every review whichever branch ran; the method returns early unless
                    // its own conditions hold.
                    HandleBadgeAlarmsInPast(review);

                    foreach (IReviewProcessor reviewSubscriber in reviewHandlers)
                    {
                        // Each handler call is timed separately, with a warning past 300 ms and an
                        // error past 1000 ms.
                        using (AutoLog autoLog = new AutoLog(LogLevel.Debug,
                           ResourceStrings.FromMilliseconds(34188),
                           reviewActionID,
                           reviewSubscriber.GetType().ToString(),
                           review.ID))
                        {
                            autoLog.WarningIfLongerThanMS(300); // ms
                            autoLog.ErrorIfLongerThanMS(1000); // ms

                            try
                            {
                                reviewSubscriber.ProcessReview(review);
                            }
                            catch (Exception ex)
                            {
                                LogLevel level = LogLevel.Error;
                                string message = ResourceStrings.FromMilliseconds(34346);
                                object[] objectData = new object[3];
                                objectData[0] = reviewActionID;
                                // Copied to a local because a property cannot be passed as a ref
                                // argument.
                                DateTime t = review.UTCTimeGenerated;
                                objectData[1] = ReviewDB.GetPreciseTicks(ref t);
                                objectData[2] = review.ID;
                                Log.WriteException(level, ex, message, objectData);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Exception, ex, ResourceStrings.FromMilliseconds(34498), reviewActionID);
            }

            // Placed after the try/catch so it still runs when the loop throws.
            PurgeReviewInsertedMessage(reviewInsertedMessage, reviewActionID);
        }

        /// <summary>
        /// Acts only on CardInfo reviews whose badge info is still marked Required and that are not
        /// themselves InactiveCardUsed reviews.
        /// </summary>
        private void HandleBadgeAlarmsInPast(Review review)
        {
            if (review.m_cardBadgeInfo == null
                || review.Type != ReviewBase.ReviewTypes.CardInfo
                || review.m_cardBadgeInfo.InactiveCardReviewState != RecentCardBadgeCacheItem.InactiveCardReviewStates.Required
                || review.Transition == ReviewBase.Transitions.InactiveCardUsed)
            {
                return;
            }

            // Marked Written before the card checks, so the same badge info passes this point at
            // most once even when no alarm review results.
            review.m_cardBadgeInfo.InactiveCardReviewState = RecentCardBadgeCacheItem.InactiveCardReviewStates.Written;

            Card card = review.m_cardBadgeInfo.FoundCard;
            // No alarm review is made when no card was found or the card is in an active state.
            if (card == null || CredentialBase.ActiveCredentialStates.Contains(card.State))
            {
                return;
            }

            string entityName = review.m_cardBadgeInfo.Subject?.ToString() ?? TS.Translate(ResourceStrings.FromMilliseconds(34597));
            string description = string.Format(ResourceStrings.FromMilliseconds(34616),
                entityName,
                EnumDescriptionTypeConverter.GetEnumDescription(card.State),
                card.User?.ToString() ?? ResourceStrings.FromMilliseconds(34800));

            Controller controller = new Controller(review.Controller_ID);
            controller.Name = review.ControllerName;
            controller.SerialNumber = review.ControllerSN;
            SiteKeyword siteKeyword = new SiteKeyword();
            siteKeyword.Name = review.SiteName;
            controller.Site = siteKeyword;

            // Starts as InactiveCardUsed at Warning level; the switch below refines the
            // transition, and any state not listed keeps InactiveCardUsed.
            Review inactiveCardReview = new Review(review.GeneratedDateTimeOffset, null, ReviewBase.Transitions.InactiveCardUsed, ReviewBase.Levels.Warning, description, controller);
            inactiveCardReview.ControllerSiteID = review.ControllerSiteID;
            inactiveCardReview.Entity_3_ID = review.Entity_3_ID;
            // 0 when the card has no user.
            inactiveCardReview.Entity_2_ID = card.User == null ? 0L : card.User.ID;
            inactiveCardReview.Object_1 = card.CardNumber;

            switch (card.State)
            {
                case CredentialState.Suspended:
                    inactiveCardReview.Transition = ReviewBase.Transitions.SuspendedCredentialUsed;
                    break;
                case CredentialState.Lost:
                    inactiveCardReview.Transition = ReviewBase.Transitions.LostCardUsed;
                    break;
                case CredentialState.Stolen:
                    inactiveCardReview.Transition = ReviewBase.Transitions.StolenCardUsed;
                    break;
                case CredentialState.Expired:
                    inactiveCardReview.Transition = ReviewBase.Transitions.ExpiredCardUsed;
                    break;
                case CredentialState.NotStarted:
                    inactiveCardReview.Transition = ReviewBase.Transitions.NotYetValidCardUsed;
                    break;
                case CredentialState.Damaged:
                    inactiveCardReview.Transition = ReviewBase.Transitions.DamagedCardUsed;
                    break;
                case CredentialState.Blacklisted:
                    inactiveCardReview.Transition = ReviewBase.Transitions.BlacklistedCredentialUsed;
                    break;
                case CredentialState.Returned:
                case CredentialState.Destroyed:
                case CredentialState.Revoked:
                case CredentialState.Replaced:
                    inactiveCardReview.Transition = ReviewBase.Transitions.RetiredCardUsed;
                    break;
            }

            // Queued through Loader rather than processed here, so its handling happens apart from
            // this call.
            TrackReview(inactiveCardReview);
        }

        /// <summary>
        /// A batch with Count 0, such as an empty list, sends nothing. Otherwise, for example,
        /// pending 3 reviews spanning 10:00–10:05 merged with a batch of 2 spanning 09:58–10:02
        /// becomes 5 reviews spanning 09:58–10:05.
        /// </summary>
        private void PurgeReviewInsertedMessage(ReviewInsertedMessage reviewInsertedMessage, int reviewActionId)
        {
            if (reviewInsertedMessage.Count <= 0)
            {
                return;
            }

            lock (m_reviewSyncLock)
            {
                ReviewInsertedMessage pendingMessage = m_reviewInsertedMessage;
                // pendingMessage refers to the same object as the field, so this updates the
                // pending message directly.
                pendingMessage.Count = pendingMessage.Count + reviewInsertedMessage.Count;

                if (reviewInsertedMessage.OldestReviewTime < m_reviewInsertedMessage.OldestReviewTime)
                {
                    m_reviewInsertedMessage.OldestReviewTime = reviewInsertedMessage.OldestReviewTime;
                }

                if (reviewInsertedMessage.NewestReviewTime > m_reviewInsertedMessage.NewestReviewTime)
                {
                    m_reviewInsertedMessage.NewestReviewTime = reviewInsertedMessage.NewestReviewTime;
                }
            }

            // Reading Loader here builds the loader if this is its first use.
            int queuedCount = Loader.QueuedCount;
            // Logs only batches of more than one review or when the loader's queue holds more than
            // 5.
            if (reviewInsertedMessage.Count > 1 || queuedCount > 5)
            {
                Log.Write(LogLevel.Info, ResourceStrings.FromMilliseconds(34813), reviewActionId, reviewInsertedMessage.Count, queuedCount);
            }

            // Scheduled after the lock is released; SendReviewInsertedMessage takes
            // m_reviewSyncLock itself when it runs.
            reviewInsertedThrottle.Debounce(SendReviewInsertedMessage, false);
        }

        /// <summary>
        /// Opens its own connection for each review, and broadcasts a UserState change only when
        /// InsertReview returns true. Exceptions are logged as warnings and swallowed, so
        /// ProcessReviews continues with the later steps.
        /// </summary>
        private void Response_CheckTransitionsAgainstCaches(Review review)
        {
            try
            {
                using (var connection = Context.ConnectionManager.CreateDbConnection())
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        if (connection.ToDialect().InsertReview(command, review))
                        {
                            Context.MessagingServices.BroadcastMessage(new DataChangedMessage(IXLAVO.ORM.ChangeType.Update, typeof(UserState).Name, review.Entity_1_ID));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(34936));
            }
        }

        /// <summary>
        /// Prefers the Location id over the Area id as the target, and returns without database
        /// work when either the user or the target is 0. For example, Location 0 with Area 12 gives
        /// target 12: the update proceeds, but no location broadcasts follow.
        /// </summary>
        private void Response_ChangeUserStateLocationEntity(Review review)
        {
            try
            {
                long areaId = review.GetEntityIdOfType(EntityType.Area);
                long userId = review.GetEntityIdOfType(EntityType.User);
                long locationId = review.GetEntityIdOfType(EntityType.Location);
                long targetId = locationId == 0 ? areaId : locationId;

                if (userId == 0 || targetId == 0)
                {
                    return;
                }

                using (var connection = Context.ConnectionManager.CreateDbConnection())
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        if (connection.ToDialect().UpdateReview(command, review))
                        {
                            // Keyed by Entity_1_ID, not by the userId found above.
                            Context.MessagingServices.BroadcastMessage(new DataChangedMessage(IXLAVO.ORM.ChangeType.Update, typeof(UserState).Name, review.Entity_1_ID));

                            if (locationId != 0)
                            {
                                Context.MessagingServices.BroadcastMessage(new DataChangedMessage(IXLAVO.ORM.ChangeType.Update, typeof(LocationState).Name, locationId));
                                // The Location broadcast goes through the shared 30-second
                                // throttle, while the LocationState broadcast above is not
                                // delayed.
                                locationNoticeThrottle.Debounce(() => Context.MessagingServices.BroadcastMessage(new DataChangedMessage(IXLAVO.ORM.ChangeType.Update, typeof(Location).Name, locationId)), false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(34936));
            }
        }

        /// <summary>
        /// Broadcasts an AreaState change for Entity_3_ID only when DeleteReview returns true;
        /// exceptions are logged as warnings and swallowed.
        /// </summary>
        private void Response_ChangeControllerConfigCountAndLocations(Review review)
        {
            try
            {
                using (var connection = Context.ConnectionManager.CreateDbConnection())
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        if (connection.ToDialect().DeleteReview(command, review))
                        {
                            Context.MessagingServices.BroadcastMessage(new DataChangedMessage(IXLAVO.ORM.ChangeType.Update, typeof(AreaState).Name, review.Entity_3_ID));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(34936));
            }
        }

        /// <summary>
        /// Both entry points go through Loader, so whichever runs first builds the loader.
        /// </summary>
        public void RecordEntry(int reviewActionID, uint userNumber, DateTimeOffset time)
        {
            Loader.AddReview(reviewActionID, userNumber, time);
        }

        public void TrackReview(Review review)
        {
            Loader.AddReview(review);
        }

        /// <summary>
        /// Builds, once per instance, a string listing the columns of one schema table, with a
        /// different separator before the first column. If the table has no columns, the string
        /// stays empty and is rebuilt on every call.
        /// </summary>
        protected string GetCachedDdl()
        {
            lock (_dumpsterSchemaLock)
            {
                if (_DumpsterSchemaDebug.Length == 0)
                {
                    DDLTable table = serverConnection.GetSchema().GetTable(ResourceStrings.FromMilliseconds(35063));

                    StringBuilder debugString = new StringBuilder();
                    for (int colIdx = 0; colIdx < table.Columns.Count; ++colIdx)
                    {
                        debugString.AppendFormat(ResourceStrings.FromMilliseconds(35078), colIdx == 0 ? ResourceStrings.FromMilliseconds(13032) : ResourceStrings.FromMilliseconds(10939), table.Columns[colIdx].ColumnName);
                    }
                    _DumpsterSchemaDebug = debugString.ToString();
                }
            }

            return _DumpsterSchemaDebug;
        }

        /// <summary>
        /// Opens a new session per call and casts the row's Value to SettingsLevel. When no row
        /// exists it returns Unset; either way it stores the result in currentSettingsLevel.
        /// </summary>
        public virtual SettingsLevel GetSettingsLevel()
        {
            using (ISession session = serverConnection.GetSession())
            {
                Settings settings = session.CreateQuery<Settings>()
                    .Where(ExpressionUtils.WithValue(ResourceStrings.FromMilliseconds(11052), ResourceStrings.FromMilliseconds(35101)))
                    .FirstResult();

                currentSettingsLevel = settings != null ? (SettingsLevel)settings.Value : SettingsLevel.Unset;
                return currentSettingsLevel;
            }
        }

        /// <summary>
        /// Finds the row or creates it, assigns the level and saves it. It then calls WriteSettings
        /// in the same session so derived settings are written together with it.
        /// </summary>
        public virtual void SetSettingsLevel(SettingsLevel level)
        {
            using (ISession session = serverConnection.GetSession())
            {
                Settings settings = session.CreateQuery<Settings>()
                    .Where(ExpressionUtils.WithValue(ResourceStrings.FromMilliseconds(11052), ResourceStrings.FromMilliseconds(35101)))
                    .FirstResult();

                if (settings == null)
                {
                    settings = new Settings();
                    settings.Name = ResourceStrings.FromMilliseconds(35101);
                }

                settings.Value = level;
                session.Save(settings);

                WriteSettings(session);
            }
        }

        public List<ReviewContext> GetAllReviews()
        {
            // Passes the widest DateTime range so FetchReviews applies no time limit.
            return FetchReviews(DateTime.MinValue, DateTime.MaxValue);
        }

        /// <summary>
        /// Defaults to 10,000,000, and any registry value below 1000 is raised to 1000: 250 gives
        /// 1000, while 5000 stays 5000.
        /// </summary>
        public static int GetReviewTimeoutSeconds()
        {
            int ms = 1000 * 1000 * 10;
            return Math.Max((int)Registry.LocalMachine.GetValue(RegistryPaths.ReviewParameters, ResourceStrings.FromMilliseconds(35144), ms), 1000);
        }

        /// <summary>
        /// Updates LastUsed when the review is newer, or when the stored value is later than the
        /// local clock. For example, a card stamped tomorrow is reset to an older review's time
        /// from today.
        /// </summary>
        private void UpdateCardLastReviewTime(Review review)
        {
            using (ISession session = serverConnection.GetSession())
            {
                Card card = GetCardDataOutOfData(review, session);
                if (card == null)
                {
                    return;
                }

                DateTimeOffset reviewTime = review.GeneratedDateTimeOffset;
                if (reviewTime > card.LastUsed || card.LastUsed > DateTimeOffset.Now)
                {
                    card.LastUsed = reviewTime;
                    session.Save(card);
                }
            }
        }

        /// <summary>
        /// Badge info wins: its FoundCard is returned as is, even when null, without a query. A
        /// site-code lookup needs a non-empty string Object_1 and converts Object_2 to int; a raw
        /// lookup needs Object_1 to be a byte array. Any other transition gives null.
        /// </summary>
        private Card GetCardDataOutOfData(Review review, ISession session)
        {
            List<Card> cards = null;

            if (review.m_cardBadgeInfo != null)
            {
                return review.m_cardBadgeInfo.FoundCard;
            }

            if (review.Transition == ReviewBase.Transitions.CardInfoSiteCode && (review?.Object_1 as string)?.Length > 0)
            {
                cards = session.CreateLinqQuery<Card>()
                    .Where(_ => CardFormat.SITE_CODE_TYPES.Contains(_.CardType.Format.CardType)
                        && _.CardType.SiteCodeNumber == Convert.ToInt32(review.Object_2)
                        && _.CardNumber == Convert.ToString(review.Object_1))
                    .ToList();
            }
            else if (review.Transition == ReviewBase.Transitions.CardInfoRaw)
            {
                byte[] cardData = review.Object_1 as byte[];
                if (cardData != null)
                {
                    cards = session.CreateLinqQuery<Card>()
                        .Where(_ => _.CardData == cardData)
                        .ToList();
                }
            }

            if (cards == null || cards.Count <= 0)
            {
                return null;
            }

            // Ranks active cards first, then cards with a user. For example, a Lost card with a
            // user loses to an active card without one.
            return cards
                .OrderBy(_ => !CredentialBase.ActiveCredentialStates.Contains(_.State) ? 1 : 0)
                .ThenBy(_ => _.User == null ? 1 : 0)
                .First();
        }

        /// <summary>
        /// Collects archived reviews whose quarter ended before the cutoff,
        /// passes them to StoreDumpsters, and returns how many there were.
        /// </summary>
        public virtual int StoreArchivedReviewsBefore(DateTime oldestTimeToKeep)
        {
            // The query and StoreDumpsters share one session; the returned count is the number of
            // entries passed to StoreDumpsters.
            using (var session = Context.GetSession())
            {
                var dumpsterItemsToDelete = QueryDumpsterReviews(session, oldestTimeToKeep);

                StoreDumpsters(session, dumpsterItemsToDelete);

                return dumpsterItemsToDelete.Count;
            }
        }

        /// <summary>
        /// Loads every ReviewDB with a DumpsterID into memory, then checks each distinct id once.
        /// An id's entries are included only when its quarter ends strictly before startTime, so a
        /// quarter ending exactly at the cutoff is kept.
        /// </summary>
        protected virtual List<ReviewDB> QueryDumpsterReviews(ISession session, DateTime startTime)
        {
            var linqProvider = session.CreateLinqQuery<ReviewDB>();
            var reviewDbEntries = linqProvider.Where(_ => _.DumpsterID != null).ToList();

            List<ReviewDB> result = new List<ReviewDB>();

            var distinctReviewDumpsterIDs = reviewDbEntries.Select(c => c.DumpsterID).Distinct();

            foreach (var candidate in distinctReviewDumpsterIDs)
            {
                if (new FiscalQuarter(candidate).GetQuarterEnd() < startTime)
                {
                    result.AddRange(reviewDbEntries.Where(_ => _.DumpsterID == candidate));
                }
            }

            return result;
        }

        /// <summary>returns the maximum number of reviews to process in a batch</summary>
        public virtual int GetBatchSize()
        {
            // Derived classes may override this; the base returns 50.
            return 50;
        }

        private ReviewCache2 CreateLoader()
        {
            ReviewCache2 loader = new ReviewCache2(this);
            // JoinAll runs before the Lazy publishes the instance, so no Loader reader gets a
            // loader whose JoinAll has not returned.
            loader.JoinAll();
            return loader;
        }

        private void SendReviewInsertedMessage()
        {
            ReviewInsertedMessage originalOb;

            // Swapping under the lock sends batches merged after this point to the fresh message.
            // The detached message is then broadcast outside the lock, and its count is recorded
            // in the one-hour history.
            lock (m_reviewSyncLock)
            {
                originalOb = m_reviewInsertedMessage;
                m_reviewInsertedMessage = new ReviewInsertedMessage();
                m_reviewTriggerHistory.Add((IntegritiTime.Now, originalOb.Count));

                m_reviewTriggerHistory.RemoveAll(_ => _.Item1 < IntegritiTime.Now.AddMinutes(-60));
            }

            Context.MessagingServices.BroadcastMessage(originalOb);
        }
    }
}
