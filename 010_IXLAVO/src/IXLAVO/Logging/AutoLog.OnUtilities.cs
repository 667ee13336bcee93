/*
 * Times a block of code from construction to Dispose and writes one log line about it, with the
 * elapsed time appended. AutoLog keeps a running total that Pause and Continue can suspend and
 * resume. At Dispose it applies, in order, the minimum-time filter, a caller-supplied ignore
 * predicate, and warning and error thresholds that can raise the level. It can also use an
 * optional AutoLogExtraFilteringState, which holds one mute window and muted-line counter per log
 * level, so AutoLog instances sharing it can suppress repeats of a level inside a window and
 * report how many were swallowed.
 */
namespace IXLAVO.Logging
{
    using System;
    using System.Text;
    using Utilities;
    using System.Diagnostics;

    /// <summary>
    /// Meant for a using block: construction starts the clock, and Dispose reads it and logs. The
    /// message can be changed with SetMessage or AppendToMessage at any time before that.
    /// </summary>
    public class AutoLog : IDisposable //RAII 构造函数称量器 析构函数发言器
    {
        /// <summary>
        /// Start of the segment being timed now; Continue resets it.
        /// </summary>
        private TickTime m_startTick = TickTime.Now;
        /// <summary>
        /// Tick-count total of the segments already closed by Pause; GetElapsedTicks adds the open
        /// segment, and Dispose treats the result as milliseconds.
        /// </summary>
        private long m_elapsedMS = 0;

        private LogLevel m_logLevel;
        private readonly StringBuilder m_sbMessage = new StringBuilder();
        /// <summary>
        /// A threshold of 0, the default, turns warning or error escalation off, because Dispose
        /// requires both thresholds to be positive.
        /// </summary>
        private long m_warnTimeMs = 0;
        private long m_errorTimeMs = 0;
        /// <summary>
        /// Dispose returns without logging when the elapsed time is below this value; the default 0
        /// never filters a non-negative elapsed time.
        /// </summary>
        private long m_ignoreTimeMs = 0;   //如果耗时小于默认附加消息的执行间隔 就不用打印了
        /// <summary>
        /// Evaluated only after the minimum-time check has passed.
        /// </summary>
        private Func<bool> m_ignoreOnCustomCondition = () => { return false; }; //自定义的忽略日志条件,如果为真则忽略,在构析函数时Invoke
        /// <summary>
        /// Optional and may be shared by many AutoLog instances; null turns repeat muting off.
        /// </summary>
        private readonly AutoLogExtraFilteringState m_stateObjectForMutingRepeatedLogs;

        /// <summary>
        /// True while time is being counted; Pause and Continue flip it, so a repeated call of
        /// either one does nothing.
        /// </summary>
        private bool m_bIsRunning = true;

        public AutoLog(LogLevel level, AutoLogExtraFilteringState stateobj, string format, params object[] args)
            : this(level, format, args)
        {
            m_stateObjectForMutingRepeatedLogs = stateobj;
        }

        /// <summary>
        /// The clock starts at field initialization, before the message is formatted, so formatting
        /// time is counted.
        /// </summary>
        public AutoLog(LogLevel level, string format, params object[] args)
        {
            m_logLevel = level;
            AppendToMessage(format, args);
        }

        public void SetMessage(string message, params object[] args)
        {
            m_sbMessage.Clear();
            AppendToMessage(message, args);
        }

        /// <summary>
        /// Joins pieces with one space only when the existing text does not end with a space and
        /// the new part does not begin with one. For example, "Load" followed by "file {0}" with
        /// "a.txt" gives "Load file a.txt". An empty format adds nothing.
        /// </summary>
        public void AppendToMessage(string format, params object[] args)
        {
            try
            {
                if (m_sbMessage.Length > 0)
                {
                    if (m_sbMessage[m_sbMessage.Length - 1] != ' ') //如果最后一位不是空格
                    {
                        if (format.Length > 0)
                        {
                            if (format[0] != ' ') //如果新加的第一位不是空格
                            {
                                m_sbMessage.Append(' ');    //补一个
                            }
                        }
                    }
                }

                m_sbMessage.Append(string.Format(format, args));
            }
            catch (Exception e)
            {
                // A bad format string or mismatched arguments are reported to Trace instead of
                // thrown, so building the AutoLog does not fail because of its log text.
                Trace.WriteLine(string.Format("autolog 因为格式化报错失败 原因[{0}] 源总信息[{1}]", e.Message, format));
            }
        }

        /// <summary>
        /// 当这个为技师真时 忽略 并且不检查下方 
        /// </summary>
        /// <param name="condition"></param>
        public void IgnoreOnCustomCondition(Func<bool> condition)
        {
            if (m_ignoreOnCustomCondition == null)
                throw new ArgumentNullException();

            m_ignoreOnCustomCondition = condition;
        }

        public void IgnoreIfShorterThanMS(long ms)
        {
            m_ignoreTimeMs = ms;
        }

        public void WarningIfLongerThanMS(long ms)
        {
            m_warnTimeMs = ms;
        }

        public void ErrorIfLongerThanMS(long ms)
        {
            m_errorTimeMs = ms;
        }

        /// <summary>
        /// Closes the open segment into the total. For example, 30 ticks running, Pause, 50 idle,
        /// Continue, then 20 more gives a total of 50.
        /// </summary>
        public void Pause()
        {
            if (m_bIsRunning)
            {
                TickTime nowTick = TickTime.Now;
                m_elapsedMS += (nowTick.TickCount - m_startTick.TickCount);
                m_bIsRunning = false;
            }
        }

        public void Continue()
        {
            if (!m_bIsRunning)
            {
                m_startTick = TickTime.Now;
                m_bIsRunning = true;
            }
        }

        /// <summary>
        /// Reads the total without stopping the clock: the closed segments plus the open one while
        /// running.
        /// </summary>
        private long GetElapsedTicks()
        {
            long Result = m_elapsedMS;

            if (m_bIsRunning)
            {
                long tCurTick = TickTime.Now.TickCount;
                Result += (tCurTick - m_startTick.TickCount);
            }

            return Result;
        }

        public void Dispose()
        {
            long lElapsedMs = GetElapsedTicks();    //取时间先 防止来回的分支太慢影响计时
            if (lElapsedMs < m_ignoreTimeMs)
            {
                return;
            }

            // The custom predicate runs only for blocks long enough to pass the minimum-time
            // filter.
            if (m_ignoreOnCustomCondition())
            {
                return;
            }

            string strErrTime = "";
            // Both comparisons are strict and error is checked last. With warn 100 and error 500,
            // an elapsed 600 logs as Error with the error note, 300 logs as Warning, and exactly
            // 100 keeps the original level.
            if (m_warnTimeMs > 0 && lElapsedMs > m_warnTimeMs)
            {
                strErrTime = " (耗时超过预警阈值)";
                m_logLevel = LogLevel.Warning;
            }

            if (m_errorTimeMs > 0 && lElapsedMs > m_errorTimeMs)
            {
                strErrTime = " (耗时超过错误阈值)";
                m_logLevel = LogLevel.Error;
            }

            //mute repeated message
            string muteMsg = "";
            // Muting uses the final level after escalation, so a slow block is counted under Error
            // separately from fast blocks at the base level.
            if (m_stateObjectForMutingRepeatedLogs != null)//is need check mute 
            {
                // Inside the level's window the line is dropped and only counted.
                if (m_stateObjectForMutingRepeatedLogs.ShouldMute(m_logLevel))
                {
                    m_stateObjectForMutingRepeatedLogs.MsgMuted(m_logLevel);
                    return;
                }

                // Outside the window, report how many lines were swallowed since the last written
                // one, then open a new window. For example, with a 1000 ms window and lines at 0,
                // 200, 400 and 1200 ms, the first is written, two are counted, and the fourth is
                // written with a count of 2.
                int nEatMsgCount = m_stateObjectForMutingRepeatedLogs.GetMutingInfo(m_logLevel).mutedCount;
                if (nEatMsgCount > 0)
                {
                    muteMsg = string.Format("(摘要计数[{0}])", nEatMsgCount);
                }

                m_stateObjectForMutingRepeatedLogs.ResetMute(m_logLevel);
            }

            //send to logw
            string strMsg = "";
            // Below one second the value is shown in whole units with ms; otherwise it is divided
            // by 1000.0 and shown as seconds, so 1500 becomes 1.5.
            if (lElapsedMs < 1000)
            {
                strMsg = string.Format("{0}{1}ms前 {2}", strErrTime, lElapsedMs, muteMsg);
            }
            else
            {
                strMsg = string.Format("{0}{1}s前 {2}", strErrTime, lElapsedMs / 1000.0, muteMsg);
            }

            // The final line is the built message followed by the timing text in parentheses, e.g.
            // "Load (250ms前 )" when no threshold or mute note applies.
            Log.Write(m_logLevel, "{0} ({1})", m_sbMessage.ToString(), strMsg);
        }
    }

    /// <summary>
    /// 摘要: 按照 时间 个数 聚集日志
    /// </summary>
    public class AutoLogExtraFilteringState
    {
        /// <summary>
        /// Seeds one counter entry for each of six levels. The dictionary's get indexer throws for
        /// a missing key, so only these levels can be muted or counted.
        /// </summary>
        public AutoLogExtraFilteringState()
        {
            m_mapLevel_MutingInfo = new System.Collections.Concurrent.ConcurrentDictionary<LogLevel, InfoForMuting>
            {
                [LogLevel.Fatal] = new InfoForMuting(),
                [LogLevel.Error] = new InfoForMuting(),
                [LogLevel.Warning] = new InfoForMuting(),
                [LogLevel.Message] = new InfoForMuting(),
                [LogLevel.Trace] = new InfoForMuting(),
                [LogLevel.Debug] = new InfoForMuting(),
            };
        }

        /// <summary>
        /// Length of the mute window opened after each written line; the parameterless constructor
        /// leaves it 0, which makes the window zero-length.
        /// </summary>
        public AutoLogExtraFilteringState(long muteFor_t_ms_onRepeat) : this()
        {
            m_muteRepeatedForMS = muteFor_t_ms_onRepeat;
        }

        /// <summary>
        /// 用于记录并更新聚集后发言的时间以及次数
        /// </summary>
        internal class InfoForMuting
        {
            /// <summary>
            /// Lines swallowed since the last written one; always updated through Interlocked
            /// operations.
            /// </summary>
            internal int mutedCount = 0;
            /// <summary>
            /// End of the current window; stays TickTime.Zero until the first ResetMute.
            /// </summary>
            internal TickTime muteUntil = TickTime.Zero;
        }

        /// <summary>
        /// Atomically counts one muted line for the level.
        /// </summary>
        internal void MsgMuted(LogLevel lv)
        {
            int count = System.Threading.Interlocked.Increment(ref m_mapLevel_MutingInfo[lv].mutedCount);
        }

        internal void ResetMute(LogLevel lv)
        {
            _ = System.Threading.Interlocked.Exchange(ref m_mapLevel_MutingInfo[lv].mutedCount, 0);
            // Clears the count and starts a new window measured from now.
            m_mapLevel_MutingInfo[lv].muteUntil = TickTime.Add(TickTime.Now, TimeSpan.FromMilliseconds(m_muteRepeatedForMS));
        }

        internal bool ShouldMute(LogLevel lv)
        {
            // True while the level's window end is still later than the current time.
            return TickTime.IsLaterThan(m_mapLevel_MutingInfo[lv].muteUntil, TickTime.Now);
        }

        internal InfoForMuting GetMutingInfo(LogLevel lv)
        {
            // CompareExchange with equal values acts as an atomic read. A fresh InfoForMuting is
            // returned, so callers get a snapshot and cannot change the stored counters.
            int count = System.Threading.Interlocked.CompareExchange(ref m_mapLevel_MutingInfo[lv].mutedCount, 0, 0);
            return new InfoForMuting
            {
                mutedCount = count,
                muteUntil = m_mapLevel_MutingInfo[lv].muteUntil,
            };
        }

        /// <summary>
        /// One entry per level, created in the constructor and never replaced; only the entries'
        /// fields change.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<LogLevel, InfoForMuting> m_mapLevel_MutingInfo;
        private readonly long m_muteRepeatedForMS;
    }
}
