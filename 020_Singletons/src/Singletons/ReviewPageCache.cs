/*
 * Serves pages of Review rows from an ORM session, either directly from query values or through
 * stored paging cursors. LoadPage parses the query and runs a single query without keeping any
 * state. AddCursor stores a PageCursor parsed from the query under a long id, and ResumePage later
 * rebuilds a filtered and ordered query from that cursor. RemoveCursor drops a cursor, and a timer
 * removes cursors older than 30 days, but only after StartCleanup has been called. Every access to
 * the cursor dictionary locks it, because the timer runs its cleanup on another thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Timers;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    /// <summary>
    /// Keeps resumable review cursors keyed by id and serves review pages from the session; the
    /// cursor dictionary is locked on each use, since the cleanup timer removes entries from a timer thread.
    /// </summary>
    public class ReviewPageCache : IDisposable
    {
        #region Members
        /// <summary>
        /// Id handed to the next cursor
        /// </summary>
        private long nextCursorId;

        /// <summary>
        /// Removes old cursors
        /// </summary>
        private System.Timers.Timer cleanupTimer;

        /// <summary>
        /// List of outstanding review requests
        /// </summary>
        readonly private Dictionary<long, PageCursor> cursors = new Dictionary<long, PageCursor>();
        #endregion

        public ReviewPageCache()
        {
            cleanupTimer = new System.Timers.Timer();
            cleanupTimer.Elapsed += OnCleanupTimerElapsed;
            // The interval is 30000 ms, so the timer ticks every 30 seconds. It is not started
            // here.
            cleanupTimer.Interval = 30000;
        }

        #region Methods
        public void StartCleanup()
        {
            cleanupTimer.Start();
        }
        public void StopCleanup()
        {
            cleanupTimer.Stop();
        }

        public ReviewPage LoadPage(NameValueCollection query, ISession session)
        {
            // TryParse leaves 0 when a value is missing or malformed. A sequence of 0 adds no
            // sequence filter, and a pid of 0 is still used as a filter value.
            int sequence; int.TryParse(query[ResourceStrings.FromMilliseconds(148767)], out sequence);

            int backwards; int.TryParse(query[ResourceStrings.FromMilliseconds(158977)], out backwards);

            int pid; int.TryParse(query[ResourceStrings.FromMilliseconds(155144)], out pid);

            FilterExpression sequenceFilter = null;
            if (sequence != 0)
            {
                string sequenceKey = ResourceStrings.FromMilliseconds(158996);
                // Any non-zero backwards value selects rows at or below the sequence. Otherwise
                // rows strictly above it are selected. For example, sequence 100 with backwards 1
                // includes 100 itself, while backwards 0 starts at 101.
                if (backwards != 0)
                    sequenceFilter = Filter.LessOrEqual(sequenceKey, sequence);
                else
                    sequenceFilter = Filter.Greater(sequenceKey, sequence);
            }

            // The pid equality is always applied, even when pid parsed to 0. Rows whose sequence
            // field equals 0 are also excluded.
            FilterExpression pidFilter = new AggregateExpression(GroupOperator.And, new FilterExpression[] { Filter.Equal(ResourceStrings.FromMilliseconds(27499), pid),
                                                                                          new NotExpression(Filter.Equal(ResourceStrings.FromMilliseconds(158996), 0))
                                                                                          });
            // Rows are ordered descending by the same field ResumePage uses for its time filter,
            // and capped at 50 rows.
            ReviewPage page = new ReviewPage(session.CreateQuery<Review>().Where(FilterExpression.And(sequenceFilter, pidFilter)).OrderBy(ResourceStrings.FromMilliseconds(42179), SortOrder.Descending).Top(50).List());

            page.Cursor = 0;
            return page;
        }
        /// <summary>
        /// Returns the id the cursor was stored under and then advances the counter. Dictionary.Add
        /// throws if that id is already present.
        /// </summary>
        public long AddCursor(NameValueCollection query)
        {
            PageCursor cursor = new PageCursor(query);
            lock (cursors)
            {
                cursors.Add(this.nextCursorId, cursor);

                //Get the id and update
                if (this.nextCursorId == long.MaxValue)
                {
                    long cursorId = this.nextCursorId;
                    this.nextCursorId = 0;
                    return cursorId;
                }
                // Post-increment returns the id just used. For example, storing under 5 returns 5
                // and leaves 6 for the next cursor.
                return this.nextCursorId++;
            }
        }

        /// <summary>
        /// Returns true only when a cursor with this id existed and was removed.
        /// </summary>
        public bool RemoveCursor(long cursorId)
        {
            lock (cursors)
            {
                if (cursors.ContainsKey(cursorId))
                {
                    cursors.Remove(cursorId);
                    return true;
                }
                return false;
            }
        }

        public ReviewPage ResumePage(long cursorId, ISession session)
        {
            PageCursor cursor;
            // The lock covers only the lookup. The cursor is read and its Length may be changed
            // after the lock is released.
            lock (cursors)
                cursors.TryGetValue(cursorId, out cursor);
            // An unknown or already expired id yields an empty page that carries the same id and a
            // result text, instead of throwing.
            if (cursor == null)
            {
                ReviewPage unknownPage = new ReviewPage();
                unknownPage.Cursor = cursorId;
                unknownPage.Result = ResourceStrings.FromMilliseconds(133841);
                return unknownPage;
            }
            SortOrder sortOrder = cursor.SearchingBackwards ? SortOrder.Descending : SortOrder.Ascending;

            // Both the time and the sequence bounds are strict, so the row at the stored position
            // is not returned again.
            FilterExpression timeFilter = cursor.Time.HasValue ? Filter.Greater(ResourceStrings.FromMilliseconds(42179), cursor.Time) : null;
            FilterExpression sequenceFilter = cursor.Sequence.HasValue ? Filter.Greater(ResourceStrings.FromMilliseconds(158996), cursor.Sequence) : null;

            // Without a sequence, the page size is forced to 50 and written back to the stored
            // cursor, so later resumes keep it. If there is also no time, the order becomes
            // descending whatever the backwards flag says.
            if (sequenceFilter == null)
            {
                cursor.Length = 50;
                if (timeFilter == null)
                    sortOrder = SortOrder.Descending;
            }

            FilterExpression classificationFilter = ReviewFilterExpression.NonZero(ResourceStrings.FromMilliseconds(159009), ResourceStrings.FromMilliseconds(148241), cursor.Classifications);
            // Only rows at or below the cursor's level are included. Level defaults to 0 when the
            // query gave none.
            FilterExpression levelFilter = Filter.LessOrEqual(ResourceStrings.FromMilliseconds(27289), cursor.Level);

            FilterExpression pidFilter;
            // A missing pid or a pid of 0 adds no pid filter, unlike LoadPage, which always
            // filters on pid.
            if (cursor.Pid.HasValue && !cursor.Pid.Equals(0))
                pidFilter = Filter.Equal(ResourceStrings.FromMilliseconds(27499), cursor.Pid);
            else
                pidFilter = null;

            // The filters are combined by nested ANDs and ordered by the time field. Top caps the
            // result at cursor.Length rows.
            ReviewPage page = new ReviewPage(session.CreateQuery<Review>().Where(
                                                 FilterExpression.And(sequenceFilter,
                                                     FilterExpression.And(classificationFilter,
                                                         FilterExpression.And(timeFilter,
                                                             FilterExpression.And(pidFilter, levelFilter))))).OrderBy(ResourceStrings.FromMilliseconds(42179), sortOrder).Top(cursor.Length).List()
            );

            // The page carries the cursor id so the caller can resume or remove the same cursor.
            page.Cursor = cursorId;
            return page;
        }
        #endregion

        /// <summary>
        /// Periodically remove cursors older than 30 days
        /// </summary>
        private void OnCleanupTimerElapsed(object sender, ElapsedEventArgs e)
        {
            lock (cursors)
            {
                // ToList takes a snapshot, so entries can be removed from the dictionary while
                // iterating. A cursor created on day 0 at noon is removed at the first tick after
                // day 30 at noon. Age is measured in local time.
                foreach (var entry in cursors.ToList())
                {
                    DateTime timeStamp = entry.Value.TimeStamp;
                    if ((DateTime.Now - timeStamp.Add(new TimeSpan(30, 0, 0, 0))).TotalSeconds > 0)
                        cursors.Remove(entry.Key);
                }
            }
        }

        /// <summary>
        /// Clear the timer
        /// </summary>
        public void Dispose()
        {
            // The handler is detached before the timer is disposed. The stored cursors are left in
            // the dictionary.
            cleanupTimer.Elapsed -= OnCleanupTimerElapsed;
            cleanupTimer.Dispose();
        }

        /// <summary>
        /// Represents a pending review request
        /// </summary>
        private class PageCursor
        {
            #region Members
            /// <summary>
            /// A null Sequence or Time means ResumePage applies no filter on that field.
            /// </summary>
            public int? Sequence { get; set; }

            public DateTime? Time { get; set; }

            public int Length { get; set; }

            public ReviewBase.Levels Level { get; set; }

            public ReviewBase.ClassificationFlags Classifications { get; set; }

            public bool SearchingBackwards { get; set; }

            public int? Pid { get; set; }

            /// <summary>
            /// Instantiate the object and populate the values
            /// </summary>
            public PageCursor()
            {
                Sequence = null;
                Time = null;
                Length = 50;
                Level = 0;
                Classifications = 0;
                SearchingBackwards = false;

                // TimeStamp is set only here and is never refreshed on resume, so cleanup ages
                // cursors from their creation.
                TimeStamp = DateTime.Now;
            }

            /// <summary>
            /// Constructor with pre-populated parameters
            /// </summary>
            public PageCursor(NameValueCollection query)
                : this()
            {
                int sequence;
                if (int.TryParse(query[ResourceStrings.FromMilliseconds(282851)], out sequence))
                    Sequence = sequence;

                DateTime time;
                // A missing value becomes an empty string, which fails to parse and leaves Time
                // null. Spaces are turned back into '+', which URL query decoding turns into
                // spaces. Null uses the current culture's format provider.
                if (DateTime.TryParseExact(query[ResourceStrings.FromMilliseconds(282868)] == null ? "" : query[ResourceStrings.FromMilliseconds(282868)].Replace(' ', '+'),
                    ResourceStrings.FromMilliseconds(282885), null, DateTimeStyles.None, out time))
                    Time = time;

                byte level;
                if (!byte.TryParse(query[ResourceStrings.FromMilliseconds(92471)], out level))
                    level = 0;

                // Levels above 2 are shifted up by one. Input 3 becomes enum value 4, while 0 to 2
                // map unchanged.
                if (level > 2)
                    Level = (ReviewBase.Levels)(byte)(level + 1);
                else
                    Level = (ReviewBase.Levels)level;

                uint classifications;
                // The value is parsed as uint and cast to int. In the default unchecked context,
                // values above int.MaxValue keep their bit pattern, for example 4294967295 becomes
                // -1.
                if (uint.TryParse(query[ResourceStrings.FromMilliseconds(282930)], out classifications))
                    Classifications = (ReviewBase.ClassificationFlags)(int)classifications;

                int backwards;
                // Only exactly 1 means backwards here, whereas LoadPage treats any non-zero value
                // as backwards.
                if (int.TryParse(query[ResourceStrings.FromMilliseconds(158977)], out backwards))
                    SearchingBackwards = backwards == 1;

                int length;
                // Length is taken as given, with no range check. ResumePage overrides it with 50
                // when there is no sequence.
                if (int.TryParse(query[ResourceStrings.FromMilliseconds(155098)], out length))
                    Length = length;

                string pidText = query[ResourceStrings.FromMilliseconds(155144)];
                int pid;
                // An empty or unparsable pid leaves Pid null, so ResumePage adds no pid filter.
                if (!string.IsNullOrEmpty(pidText))
                {
                    if (int.TryParse(pidText, out pid))
                        Pid = pid;
                }
            }

            /// <summary>
            /// When the sequence was created
            /// </summary>
            public DateTime TimeStamp { get; private set; }
            #endregion
        }
    }
}
