/*
 * Serves a paged, newest-first list of Review records, filtered by time, by a caller's data filter
 * and by the operator's view permissions. ReviewQueryFactory creates ReviewQuery instances.
 * SetQueryParameters opens a fresh review session, loads the matching identities and returns their
 * count. IndexOf and GetRange then read from that paged query, and Refresh counts rows added since
 * the last load or refresh. Review-insert messages raise a throttled DataChanged.
 * SetQueryParameters and Refresh share one lock and throw rather than wait if the other call holds
 * it.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.RPC;
using IXLAVO.Util;
using System;
using System.Collections;
using System.Data;
using System.Threading;

namespace App.Reporting
{
    using ChangeType = IXLAVO.ORM.ChangeType;
    using ReviewPagedQuery = Singletons.ICountableQuery;
    using WrappedSession = Singletons.SessionWrapperBase;
    public sealed class ReviewQueryFactory : IReviewServices
    {
        public IReviewQuery CreateQuery()
        {
             return new ReviewQuery();
        }
    }

    public sealed class ReviewQuery : IReviewQuery
    {
        public ReviewQuery()
        {
            // A session is opened here so that Refresh, Cancel and Dispose have one before
            // SetQueryParameters first runs; the operator context and its view filter are captured
            // once. Dispose removes the handler subscribed below.
            m_Session = (ISession)ServerApplication.Current.DbManager.CurrentProvider.GetReviewSource();
            m_LastSrv = OperatorContext2.OperatorContext;
            m_permissionsexpression = m_LastSrv.Permissions.BuildViewFilter();

            ServerApplication.Current.DbManager.MessagingServices.MessageReceived += MessagingServices_MessageReceived;
        }

        ISession PQS 
        {
            get 
            { 
                // A SessionWrapperBase is unwrapped to its inner session; any other session is
                // returned as is.
                if (m_Session is WrappedSession rw) 
                    return rw.Session;

                return m_Session;
            }
        }

        public bool RefreshEnabled { get; set; } = true;

        private bool m_RefreshPaused;
        /// <summary>
        /// Turning the pause off always schedules one DataChanged through the 300 ms throttle,
        /// because inserts that arrived while paused raised nothing.
        /// </summary>
        public bool RefreshPaused
        {
            get => m_RefreshPaused;
            set
            {
                m_RefreshPaused = value;
                if (!m_RefreshPaused)
                {
                    m_queryRefresh.Debounce(
                        () =>
                        {
                            OnDataChanged();
                        },
                        alwaysRunOnTimerThread: false);
                }
            }
        }

        public event EventHandler? DataChanged;
        private const string c_utcTimeGenerated = "UTCTimeGenerated";
        private void OnDataChanged()
        {
            // Subscribers get a null sender and null arguments.
            DataChanged?.Invoke(null, null);
        }
        public event EventHandler<ProgressEventArgs>? QueryProgress;

        private void PassThroughQueryProgress(ProgressEventArgs.ProgressStatus status, int current, string text)
        {
            var qp = QueryProgress;
            if (qp == null)
                return;

            // The total passed to ProgressEventArgs is always 0.
            qp(this, new ProgressEventArgs(status, current, 0, text));
        }

        ThrottledAction m_queryRefresh = new ThrottledAction(TimeSpan.FromMilliseconds(300));

		OperatorContext2 m_LastSrv;
		
        /// <summary>
        /// Intermediate reports are debounced at one second, so a burst yields few events. The
        /// final report first cancels any pending one, so an older intermediate report cannot fire
        /// after completion.
        /// </summary>
        private void HandleQueryProgress(ProgressEventArgs e)
        {
            if (!e.IsCompleted)
            {
                // debounce progress
                m_ProgressThrottle.Debounce(
                    () =>
                    {
                        PassThroughQueryProgress(e.Status, e.Current, e.Text);
                    });
            }
            else
            {
                // cancel any waiting action
                m_ProgressThrottle.Cancel();

                // pass through the final progress
                m_ProgressThrottle.Debounce(
                    () =>
                     {
                         PassThroughQueryProgress(e.Status, e.Current, e.Text);
                     });
            }
        }

        private ISession m_Session;
        private ReviewPagedQuery? m_tuningQuery;
        private volatile ReviewTimeFilter m_timeFilter;
        private volatile FilterExpression m_inputfilter;
        private FilterExpression? m_permissionsexpression;

        /// <summary>
        /// Identities from the last load, sorted newest first; null means no query has been set,
        /// and Refresh then returns 0.
        /// </summary>
        private IList? m_sortedIdUUIDs;
        /// <summary>
        /// Database time of the last load or refresh, used as the lower bound when Refresh counts
        /// new rows.
        /// </summary>
        private DateTime m_lastUpdate;

        ThrottledAction m_ProgressThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(1000));
        object m_SyncObject = new object();

        public int SetQueryParameters(ReviewTimeFilter timeFilter, FilterExpression dataFilter)
        {
            // TryEnter does not block, so an overlapping call fails at once instead of waiting.
            if (!Monitor.TryEnter(m_SyncObject))
            {
                throw new InvalidOperationException("PagedQuery query parameters already being set");
            }

            try
            {
                // The old session and query state are dropped before anything else. If a later
                // step throws, Refresh returns 0 instead of using the old query.
                m_Session?.Dispose();
                m_tuningQuery = null;
                m_sortedIdUUIDs = null;

                var clientInfo = OperatorContext2.IsAvailable ? OperatorContext2.OperatorContext : null;
                var autoLogg = new AutoLog(LogLevel.GENERAL, "ReviewServices.SetQueryParameters", clientInfo?.CurrentOperator?.Name ?? "", clientInfo?.ClientHostName ?? "");

                using (autoLogg)
                {
                    autoLogg.WarningIfLongerThanMS(4000);

                    // Logging the filters is wrapped so that a failing ToString cannot abort the
                    // query.
                    try
                    {
                        autoLogg.AppendToMessage("+ timeFilter={0}", timeFilter is not null ? timeFilter.ToString() : "NULL");
                        autoLogg.AppendToMessage(" dataFilter={0}",  dataFilter is not null ? dataFilter.ToString() : "NULL");
                    }
                    catch (Exception){}

                    m_Session = (ISession)ServerApplication.Current.DbManager.CurrentProvider.GetReviewSource();

					// Progress from this session is routed through the throttle; Refresh later
					// clears this.
					m_Session.ProgressAction = HandleQueryProgress;

                    m_timeFilter = timeFilter;
                    m_inputfilter = dataFilter;

                    using (m_Session.BeginTransaction(IsolationLevel.ReadUncommitted))
                    {
                        PassThroughQueryProgress(ProgressEventArgs.ProgressStatus.Starting, 0, TS.TranslateFS("Looking for reviews between {0}", Misc.formatTimeSpan(timeFilter.GetTimeSpan())));

                        // The permission filter is combined with the time and data filter, so
                        // operators only see reviews their permissions allow.
                        FilterExpression filterExpression =
                            Filter.AndIfNotEmpty(CreateTimeExp(m_timeFilter, m_inputfilter), m_permissionsexpression);

                        // Taken from the database clock, not the local one, before the identities
                        // are loaded.
                        m_lastUpdate = UtcNow;

                        var query = (ReviewPagedQuery)m_Session.CreatePagedQuery(typeof(Review))
                                                               .Where(filterExpression)
                                                               .OrderBy(c_utcTimeGenerated, SortOrder.DESCENDING);

                        IPagedQuery pagedQuery = query;
                        // At most 1,000,000 identities are loaded.
                        pagedQuery.QParams.Top(1000000);

                        int count = pagedQuery.LoadIdentities();
                        m_sortedIdUUIDs = pagedQuery.Identities;

                        m_tuningQuery = query;

                        autoLogg.AppendToMessage("+ count={0}", count);
                        return count;
                    }
                }
            }
            finally
            {
                Monitor.Exit(m_SyncObject);
            }
        }

        private DateTime UtcNow
        {
            get => Singletons.ProviderExtensions.ToDialect(m_Session).QueryDateTime(m_Session, "UTCNOW()");
        }
		
		
		/// <summary>
		/// Combines the two filters. With a time range and a data filter it returns both ANDed
		/// together. With only one of them it returns that one. With neither it returns null.
		/// </summary>
		private static FilterExpression? CreateTimeExp(ReviewTimeFilter timefilter, FilterExpression? inputfilter)
        {
            FilterExpression? timeExp = timefilter.GetTimeFilterExpression(c_utcTimeGenerated);

            if (timeExp is not null)
            {
                if (inputfilter is not null)
                {
                    return Filter.And(timeExp, inputfilter);
                }
            }

            if (timeExp is not null)
                return timeExp;

            if (inputfilter is not null)
                return inputfilter;

            return null;
        }

        public int Refresh()
        {
			// Progress reporting is switched off for refreshes, even when the call returns early
			// below.
			m_Session.ProgressAction = null;

            if (m_sortedIdUUIDs == null)
                return 0;

            if (!Monitor.TryEnter(m_SyncObject))
            {
                throw new InvalidOperationException("PagedQuery query parameters already being set");
            }

            try
            {
                if (m_tuningQuery == null)
                    return 0;

                var clientInfo = OperatorContext2.IsAvailable ? OperatorContext2.OperatorContext : null;

                var autoLogg = new AutoLog(LogLevel.GENERAL, "ReviewServices.Refresh", clientInfo?.CurrentOperator?.Name ?? "", clientInfo?.ClientHostName ?? "");
                using (autoLogg)
                {
                    autoLogg.IgnoreIfShorterThanMS(1000);
                    autoLogg.WarningIfLongerThanMS(4000);

                    using (m_Session.BeginTransaction(IsolationLevel.ReadUncommitted))
                    {
                        var now = UtcNow;
                        // Rows are bounded above by the database time just read, so the same "now"
                        // becomes the next lower bound without a gap.
                        var newFilter = Filter.AndIfNotEmpty(Filter.LessOrEqual(c_utcTimeGenerated, now),
                                            Filter.AndIfNotEmpty(CreateTimeExp(m_timeFilter, m_inputfilter), m_permissionsexpression));

                        // This count of rows since the last update is only logged; the value
                        // returned is the size of the identity list from the last
                        // SetQueryParameters.
                        int updateCount = m_tuningQuery.CountFiltered(m_lastUpdate, newFilter);
                        autoLogg.AppendToMessage("+ updateCount={0}", updateCount);

                        // Advances the window so the next Refresh counts only rows after this one.
                        m_lastUpdate = now;
                        return m_sortedIdUUIDs.Count;
                    }
                }
            }
            finally
            {
                Monitor.Exit(m_SyncObject);
            }
        }

        /// <summary>
        /// Needs SetQueryParameters to have run; until then the query is null.
        /// </summary>
        public int IndexOf(object id)
        {
            return ((IPagedQuery)m_tuningQuery).IndexOf(id);
        }

        public IList GetRange(int index, int count)
        {
            return ((IPagedQuery)m_tuningQuery).GetRange(index, count);
        }

        public void Cancel()
        {
            m_Session.Cancel();
        }

        /// <summary>
        /// An update to a ControlModule rebuilds the permission filter even when refresh is
        /// disabled. It takes effect on the next SetQueryParameters or Refresh.
        /// </summary>
        private void MessagingServices_MessageReceived(object? sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            if (e.Message is IXLAVO.ORM.DataChangedMessage dataChangedMessage)
            {
                if (dataChangedMessage.ChangeType == ChangeType.UPDATED)
                {
                    if (dataChangedMessage.EntityType.Equals(typeof(ControlModule)))
                    {
                        m_permissionsexpression = m_LastSrv.Permissions.BuildViewFilter();
                    }
                }
            }

            if (!RefreshEnabled)
                return;

            // Only review inserts trigger DataChanged, and only while refresh is enabled, a query
            // exists and refresh is not paused.
            var insertedMessage = e.Message as ReviewInsertedMessage;

            if (insertedMessage == null || m_tuningQuery == null)
                return;

            if (RefreshPaused)
                return;

            // Bursts of inserts are debounced at 300 ms and raised on the timer thread.
            m_queryRefresh.Debounce(
                () =>
                {
                    OnDataChanged();
                },
                alwaysRunOnTimerThread: true);
        }


        /// <summary>
        /// The throttles are disposed and the handler is removed before the session is disposed, so
        /// a late callback does not reach a disposed session.
        /// </summary>
        public void Dispose()
        {
            m_queryRefresh.Dispose();
            m_ProgressThrottle.Dispose();

            ServerApplication.Current.DbManager.MessagingServices.MessageReceived -= MessagingServices_MessageReceived;

            m_Session.Dispose();
        }
    }
}
