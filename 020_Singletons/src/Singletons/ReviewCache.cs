using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using M = IXLAVO.ORM.Criteria;

namespace Singletons
{
    /// <summary>
    /// The ReviewCache class handles tracking Review timestamps in a way that prevents duplication.
    /// The ReviewCache does its work in a FetchNewReviews method. Each call to FetchNewReviews will potentially
    /// return previously unseen Review items, or no Reviews at all.
    /// The ReviewCache does its work by capturing the last generated timestamp in each call to FetchNewReviews.
    /// Duplicates are avoided by ignoring previously captured Review IDs that match this timestamp
    /// </summary>
    public class ReviewCache<TReviewType>: IDisposable where TReviewType : IXLAVO.Integriti.DbObjects.ReviewBase
    {
        private readonly DatabaseManager _platformContext;
        private String _timestampFieldName;
        private DateTime _lastTimestamp;
        private List<Guid> _lastIds;
        public event EventHandler ReviewInserted;
        private readonly object _getNewReviewsLock = new SyncLock();

        /// <summary>
        /// How long to assume it may take the database system to generate a timestamp after requesting it.
        /// This is used to check that database's current time
        /// </summary>

        private TimeSpan _generatedClockDriftAllowance = TimeSpan.MaxValue;
        public TimeSpan GeneratedClockDriftAllowance { get => _generatedClockDriftAllowance; private set => _generatedClockDriftAllowance = value; }

        /// <summary>
        /// Construct a new instance of <see cref="ReviewCache{TReviewType}"/> that can then be used to query for new review records
        /// by calling <see cref="FetchNewReviews"/>
        /// </summary>
        /// <param name="platformContext"></param>
        public ReviewCache(DatabaseManager platformContext)
        {
            _platformContext = platformContext;
            // This subscription keeps the cache reachable from platformContext until Dispose
            // removes it.
            _platformContext.MessagingServices.MessageReceived += new EventHandler<MessageReceivedEventArgs>(OnMessageReceived);
        }

        /// <summary>
        /// Define the field of <typeparamref name="TReviewType"/> that will be used
        /// in doing time filtering
        /// </summary>
        /// <param name="timestampFieldName">Field name of the desired timestamp field</param>
        /// <param name="timestamp">Initial timestamp</param>
        public void Configure(DateTime timestamp, String timestampFieldName)
        {
            // This must be called before FetchNewReviews. Until then the ID list and field name
            // are null.
            _lastTimestamp = timestamp;
            _timestampFieldName = timestampFieldName;
            _lastIds = new List<Guid>();
        }

        internal void SetClockDriftAllowance(TimeSpan driftAllowance)
        {
            GeneratedClockDriftAllowance = driftAllowance;
        }

        /// <summary>
        /// Check for new Review records that have been historically reported since the last call to FetchNewReviews
        /// </summary>
        /// <param name="session">Session to use</param>
        /// <param name="transactionalSession">Session used to look up the IDs of new records</param>
        /// <param name="fetchLimit">Maximum number of records to be returned</param>
        /// <param name="filterExpression">Additional filtering to only return certain types of Review</param>
        /// <returns>an empty list if no new records are available</returns>
        public List<TReviewType> FetchNewReviews(ISession session, ISession transactionalSession, int fetchLimit, FilterExpression filterExpression = null)
        {
            // The timestamp and ID list are read and rewritten within one call. Concurrent polls
            // would otherwise return the same records or lose IDs.
            lock (_getNewReviewsLock)
            {
                int adjustmentSeconds;
                // TimeSpan.MaxValue means no allowance was set. The -1 then tells BuildQuery to
                // skip the extra time window.
                if (GeneratedClockDriftAllowance != TimeSpan.MaxValue)
                {
                    // Fractional seconds are truncated, so an allowance below one second adds a
                    // zero-width margin instead of disabling the window.
                    adjustmentSeconds = (int)GeneratedClockDriftAllowance.TotalSeconds;
                }
                else
                {
                    adjustmentSeconds = -1;
                }
                var sort = new SortExpression( _timestampFieldName, SortOrder.Ascending );
                var qParams = BuildQuery( _lastTimestamp, _timestampFieldName, _lastIds, fetchLimit, sort, filterExpression, adjustmentSeconds );
                using (var reviewLog = new AutoLog( LogLevel.Heartbeat, ResourceStrings.FromMilliseconds( 133420 ) ))
                {
                    reviewLog.IgnoreIfShorterThanMS( 500 );
                    // Only IDs are projected here, so the limit and the duplicate filter apply
                    // before any full records are loaded.
                    var rawResults = transactionalSession.CreateQuery<TReviewType>( qParams ).Project( ResourceStrings.FromMilliseconds( 3385 ) );
                    var resultsCast = rawResults.Cast<Guid>();
                    var resultList = resultsCast.ToList();

                    // With no new IDs the cache state is left untouched and nothing is logged.
                    if ( resultList.Count() <= 0 )
                    {
                        return new List<TReviewType>();
                    }
                    {
                        var filter = Filter.AnyOf( ResourceStrings.FromMilliseconds( 3385 ), resultList );
                        // Review records are read on the transactional session, and other review
                        // types on the general session. The same ascending sort is reused so the
                        // loop below sees the newest record last.
                        var query =
                            (typeof( TReviewType ) == typeof( Review ) ? transactionalSession :
                                session )
                            .CreateQuery<TReviewType>().Where( filter ).OrderBy( sort ).List();
                        // An empty second read returns before any state changes, so the remembered
                        // timestamp and IDs stay as they were.
                        if ( query.Count <= 0 )
                        {
                            return query;
                        }
                        reviewLog.AppendToMessage( ResourceStrings.FromMilliseconds( 133491 ), query.Count );

                        // The property is looked up on Review, not on TReviewType. It must exist
                        // there and hold a DateTime, or GetValue or the cast fails.
                        PropertyInfo propertyInfo = typeof( Review ).GetProperty( _timestampFieldName );
                        // Walks from newest to oldest, so the first record seen sets the new
                        // timestamp. Each older record sharing that timestamp adds its ID, and the
                        // loop stops at the first older one, because those need no remembering.
                        for ( int i = query.Count - 1 ; i >= 0 ; i-- )
                        {
                            TReviewType review = query[i];
                            DateTime thisTimestamp = (DateTime)propertyInfo.GetValue( review );
                            DateTime fuzzyAge = ApplyClockDrift( thisTimestamp, TimeSpan.FromSeconds( 1 ) );
                            DateTime fuzzyAgeEnd = fuzzyAge.AddSeconds( 1 );
                            // A strictly newer timestamp replaces the whole remembered set. The
                            // IDs from the old timestamp can no longer match the "between" branch
                            // of the next query.
                            if ( fuzzyAge > _lastTimestamp )
                            {
                                // Reset
                                _lastTimestamp = thisTimestamp;
                                _lastIds.Clear();
                                _lastIds.Add( review.ID );
                            }
                            else if ( _lastTimestamp >= fuzzyAge && _lastTimestamp < fuzzyAgeEnd )
                            {
                                _lastIds.Add( review.ID );
                            }
                            else
                            {
                                break;
                            }
                        }
                        return query;
                    }
                }
            }
        }
        public static DateTime ApplyClockDrift(DateTime lastTimestamp, TimeSpan maxTimeDiscrepancy )
        {
            // A zero discrepancy is returned before the modulo, which would otherwise divide by
            // zero seconds.
            if ( maxTimeDiscrepancy == TimeSpan.Zero)
            {
                return lastTimestamp;
            }
            // The sentinel values are returned as they are, so AddSeconds is never called on them.
            if (lastTimestamp == DateTime.MinValue|| lastTimestamp == DateTime.MaxValue)
            {
                return lastTimestamp;
            }
            // Rounds down to a multiple of the whole-second part of maxTimeDiscrepancy, then
            // removes only that many whole seconds. With a one-second allowance the remainder is
            // always zero, so the value comes back unchanged, sub-second ticks included.
            return lastTimestamp.AddSeconds(-(lastTimestamp.Second%maxTimeDiscrepancy.TotalSeconds));
        }

        /// <summary>
        /// Get Reviews that match a timestamp and are newer than the last fetch 
        /// </summary>
        /// <param name="lastTimestamp">Last known timestamp. <paramref name="lastIds"/> will also be used to avoid duplication</param>
        /// <param name="timestampField">the name of the timestamp field</param>
        /// <param name="lastIds">the last list of IDs processed</param>
        /// <param name="fetchLimit">how many records to return per fetch</param>
        /// <param name="sortOrder">Sort to apply</param>
        /// <param name="filterExpression">extra filter to apply</param>
        /// <param name="adjustmentSeconds">When zero or more, also limit results to this many seconds around the last timestamp and the current time</param>
        /// <returns>the query</returns>
        public static QParams BuildQuery( DateTime lastTimestamp, string timestampField, IEnumerable<Guid> lastIds, int fetchLimit, SortExpression sortOrder, FilterExpression filterExpression = null, Int32 adjustmentSeconds = -1 )
        {
            var lastTimestampPadding = ApplyClockDrift(lastTimestamp, TimeSpan.FromSeconds(1));
            var lastTimestampPaddingEnd = lastTimestampPadding.AddSeconds(1);
            // Records at or after the window's end are always new. Records inside the window are
            // new only if their ID was not already returned.
            FilterExpression reviewFilter = Filter.Or(
                    Filter.GreaterOrEqual( timestampField, lastTimestampPaddingEnd ),
                    Filter.And(
                        Filter.Between( timestampField, lastTimestampPadding, lastTimestampPaddingEnd ),
                        Filter.NoneOf( ResourceStrings.FromMilliseconds( 3385 ), lastIds ) ) );
            // The caller's filter narrows the result further. It cannot widen it past the
            // duplicate check.
            reviewFilter = Filter.AndIfNotEmpty( filterExpression, reviewFilter );
            if ( adjustmentSeconds >= 0 )
            {
                var adjustmentField = ResourceStrings.FromMilliseconds( 33258 );
                var adustmentTime = lastTimestamp.AddSeconds( -1 * adjustmentSeconds );
                // The window runs from lastTimestamp minus the allowance to the local clock plus
                // the allowance. With 5 seconds, that is last-5s to now+5s.
                var adjustmentFilter = Filter.Between( adjustmentField, adustmentTime, DateTime.Now.AddSeconds( adjustmentSeconds ) );
                reviewFilter = Filter.And( reviewFilter, adjustmentFilter );
            }

            // The limit applies to the sorted result, so a poll returns the oldest unseen records
            // first, and later polls continue from there.
            var query = Filter.Subquery( typeof( TReviewType ), ResourceStrings.FromMilliseconds( 133522 ) ).Where( reviewFilter ).Top( fetchLimit ).OrderBy( sortOrder );
            return query;
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs messageBus)
        {
            if (messageBus.Message is ReviewInsertedMessage)
            {
                // The delegate is copied before the null check, so a listener removed on another
                // thread cannot cause a null call.
                var handler = ReviewInserted;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when this instance is no longer required, so it can unsubscribe to events
        /// </summary>
        public void Dispose()
        {
            _platformContext.MessagingServices.MessageReceived -= OnMessageReceived;
        }
    }
}
