/*
 * Streams review rows to a connected peer as text lines, on a dedicated worker thread over a
 * secure connection. The four-argument Start connects the stream, builds a review cache with a
 * look-back window chosen by the search mode, and subscribes to its insert event; the
 * parameterless Start then launches the thread. With synchronization on, the worker first reads
 * lines from the peer until one carries a start time, which reconfigures the cache and switches to
 * Running. While running, lines come from a queue refilled from the database whenever the cache
 * signals new rows, with optional heartbeat lines in quiet periods. Stop flips the state and
 * signals the wait so the loop can end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util.FormatString;

namespace Singletons
{
    internal sealed class ReviewSenderWorker : SecureConnectionBase
    {
        private DatabaseManager serverConnection;
        private ReviewCache<ReviewJoinEntities> reviewCache;
        /// <summary>
        /// Holds formatted lines fetched from the database but not yet written; a fetch adds at
        /// most PageSize lines.
        /// </summary>
        private Queue<string> lineQueue;
        private Thread workerThread;

        /// <summary>
        /// Set by the cache's insert event and by Stop; being auto-reset, each Set releases one
        /// wait in GetNextLine.
        /// </summary>
        private readonly AutoResetEvent newReviewsEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent startTimeReceivedEvent = new AutoResetEvent(false);

        private SenderState state = SenderState.Stopped;

        private string receivedLine = string.Empty;
        /// <summary>
        /// Measures time since the last line was written; heartbeat waits are computed against it.
        /// </summary>
        private Stopwatch keepAliveTimer = new Stopwatch();

        public ReviewSenderServiceSettings Settings { get; private set; }

        public void Start(Stream stream, DatabaseManager databaseManager, ReviewSenderServiceSettings settings)
        {
            Settings = settings;
            if (Settings == null)
                throw new ArgumentNullException(ResourceStrings.FromMilliseconds(159393));
            base.Connect(stream, settings.ConnectionSettings);
            // The thread is only created here; the parameterless Start launches it.
            workerThread = new Thread(new ThreadStart(Run));
            state = SenderState.Stopped;
            serverConnection = databaseManager;
            reviewCache = new ReviewCache<ReviewJoinEntities>(databaseManager);
            DateTime startTime = DateTime.Now;
            // The search mode sets how far back the cache reaches, for example LastDay passes one
            // day; AllReview passes nothing, so the cache keeps whatever window it already has.
            switch (Settings.ReviewSearchMode)
            {
                case ReviewSenderServiceSettings.SearchMode.LiveReviewOnly:
                    reviewCache.SetClockDriftAllowance(TimeSpan.FromSeconds(120));
                    break;
                case ReviewSenderServiceSettings.SearchMode.LastHour:
                    reviewCache.SetClockDriftAllowance(TimeSpan.FromHours(1));
                    break;
                case ReviewSenderServiceSettings.SearchMode.LastDay:
                    reviewCache.SetClockDriftAllowance(TimeSpan.FromDays(1));
                    break;
                case ReviewSenderServiceSettings.SearchMode.LastWeek:
                    reviewCache.SetClockDriftAllowance(TimeSpan.FromDays(7));
                    break;
                case ReviewSenderServiceSettings.SearchMode.LastMonth:
                    reviewCache.SetClockDriftAllowance(TimeSpan.FromDays(31));
                    break;
                case ReviewSenderServiceSettings.SearchMode.AllReview:
                    break;
            }
            // The local current time is the initial start point; a start time later received from
            // the peer replaces it.
            reviewCache.Configure(startTime, ResourceStrings.FromMilliseconds(33330));
            reviewCache.ReviewInserted += new EventHandler(OnReviewInserted);
            lineQueue = new Queue<string>(Settings.PageSize);
        }

        public override void Start()
        {
            ThrowIfDisposed();
            // A second call while already running returns without touching the thread.
            if (!IsStopped)
                return;
            lock (syncRoot)
            {
                IsStopped = false;
                // With synchronization the worker sends nothing until the peer supplies a start
                // time.
                if (Settings.EnableSynchronization)
                    state = SenderState.Paused;
                else
                    state = SenderState.Running;
                lineQueue.Clear();
                workerThread.Start();
                keepAliveTimer.Restart();
            }
        }

        public override void Stop()
        {
            ThrowIfDisposed();
            lock (syncRoot)
            {
                if (IsStopped || state == SenderState.Stopped)
                    return;
                // Wakes a GetNextLine blocked in WaitOne so it sees Stopped, returns null, and
                // lets Run's loop exit.
                newReviewsEvent.Set();
                state = SenderState.Stopped;
                IsStopped = true;
            }
        }

        private void Run()
        {
            try
            {
                using (StreamReader reader = new StreamReader(GetBufferedStream()))
                {
                    // Each line received while paused is checked for a start time. A line without
                    // the expected prefix or with an unparsable time leaves the worker paused. A
                    // null line means end of stream, and the loop then ends.
                    while (state == SenderState.Paused)
                    {
                        receivedLine = reader.ReadLine();
                        if (receivedLine != null)
                            ProcessStartTime();
                        else
                            break;
                    }

                    // Each pass writes one line; GetNextLine returns null only once the state is
                    // Stopped.
                    while (state == SenderState.Running)
                    {
                        string line = GetNextLine();
                        if (line != null)
                            SendLine(line);
                    }
                }
                OnClosed();
            }
            catch
            {
                // OnClosed runs whether the loops end normally or through any exception, including
                // fetch errors rethrown from FetchNewReviews.
                OnClosed();
            }
        }

        private void ProcessStartTime()
        {
            DateTimeOffset startTime = default;
            lock (syncRoot)
            {
                using (AutoLog log = new AutoLog(LogLevel.Info, ResourceStrings.FromMilliseconds(159498), new object[] { receivedLine }))
                {
                    // The prefix is searched in the trimmed line; a negative index means it is
                    // absent and the line is ignored, leaving the worker paused.
                    int index = receivedLine.Trim().IndexOf(ResourceStrings.FromMilliseconds(159547));
                    if (index < 0)
                        return;
                    string prefix = ResourceStrings.FromMilliseconds(159547);
                    string timeText = receivedLine.Substring(prefix.Length, receivedLine.Length - prefix.Length);
                    // On a parse failure the time text is logged and the method returns, so Run
                    // reads the next line.
                    if (!DateTimeOffset.TryParse(timeText, out startTime))
                    {
                        log.WarningIfLongerThanMS(0L);
                        log.AppendToMessage(ResourceStrings.FromMilliseconds(159560), new object[] { timeText });
                        return;
                    }

                    DateTime localStart = startTime.LocalDateTime;
                    log.AppendToMessage(ResourceStrings.FromMilliseconds(159627), new object[] { localStart.ToString() });
                    // The peer's time is converted to local time before reconfiguring, e.g. 10:00
                    // at +00:00 becomes 12:00 on a machine at UTC+2.
                    reviewCache.Configure(startTime.LocalDateTime, ResourceStrings.FromMilliseconds(33330));
                }
                // Only Paused moves to Running; a state already set to Stopped is left alone.
                if (state == SenderState.Paused)
                    state = SenderState.Running;
                startTimeReceivedEvent.Set();
            }
        }

        private void SendLine(string line)
        {
            // Restarting on every write means data lines also count as keep-alive, so a heartbeat
            // goes out only after HeartbeatTimeoutMs of silence.
            keepAliveTimer.Restart();
            WriteString(line + Environment.NewLine);
        }

        private void OnReviewInserted(object sender, EventArgs e)
        {
            newReviewsEvent.Set();
        }

        /// <summary>
        /// Returns a queued line if one exists; otherwise fetches, then waits for inserts or a
        /// heartbeat deadline, returning a heartbeat string or null when stopped.
        /// </summary>
        private string GetNextLine()
        {
            if (lineQueue.Count > 0)
                return lineQueue.Dequeue();

            FetchNewReviews();

            // The loop repeats until reviews arrive. If keep-alives are off, each 1000 ms timeout
            // just waits again, so this call returns only when there are rows to send or the worker
            // is stopped.
            while (lineQueue.Count == 0)
            {
                if (state == SenderState.Stopped)
                    return null;
                int timeout;
                if (Settings.EnableHeartbeat)
                    timeout = (int)Math.Max(Settings.HeartbeatTimeoutMs - keepAliveTimer.ElapsedMilliseconds, 0L);
                else
                    timeout = 1000;
                // A zero timeout counts as expiry even when the event is set, so an overdue
                // heartbeat is sent before any new rows are fetched.
                if (!newReviewsEvent.WaitOne(timeout) || timeout == 0)
                {
                    if (Settings.EnableHeartbeat)
                        return Settings.HeartbeatString;
                }
                else
                {
                    // If the fetch after a wake yields no rows, the loop simply waits again.
                    FetchNewReviews();
                }
            }

            return lineQueue.Dequeue();
        }

        private void FetchNewReviews()
        {
            try
            {
                using (ISession session = serverConnection.GetSession())
                using (ICachedAnswerSession cachedSession = serverConnection.CurrentProvider.GetReviewSource())
                {
                    // At most PageSize rows matching Settings.Filter are returned per call.
                    List<ReviewJoinEntities> reviews = reviewCache.FetchNewReviews(session, cachedSession, Settings.PageSize, Settings.Filter);
                    foreach (ReviewJoinEntities review in reviews)
                    {
                        // Each review becomes one line by applying the configured format string to
                        // it.
                        FormatStringConverter converter = new FormatStringConverter(review, Settings.FormatString);
                        lineQueue.Enqueue(converter.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(159686));
                // Rethrowing lets the error reach Run's catch, which closes the connection.
                throw;
            }
        }

        public override void Dispose()
        {
            ThrowIfDisposed();
            lock (syncRoot)
            {
                // Stop takes syncRoot again; Monitor locks are reentrant on the same thread, so
                // this does not deadlock.
                Stop();
                reviewCache.ReviewInserted -= new EventHandler(OnReviewInserted);
                reviewCache.Dispose();
                newReviewsEvent.Dispose();
                startTimeReceivedEvent.Dispose();
                base.Dispose();
            }
        }

        /// <summary>
        /// The worker moves from Paused to Running once a start time arrives, and to Stopped only
        /// through Stop.
        /// </summary>
        public enum SenderState : byte
        {
            Paused = 0,
            Running = 1,
            Stopped = 2,
        }
    }
}
