/*
 * Polls a KeyWatcher site's transaction log on a background thread and writes each transaction
 * whose category is enabled to the Integriti review log as a user event. The constructor checks
 * that the configured site name is known, then calls init, which records the site's latest
 * transaction key. After that it parses the enabled categories and starts the thread. Each poll
 * waits for the shared connection to start, fetches transactions after the recorded key, and sorts
 * them by time. Each one is then mapped to a transition, a text description and an Integriti user.
 * Shutdown sets the volatile disposing flag and signals the poll wait so the loop can exit.
 */
using System.Data;
using System.Diagnostics;
using System.Threading;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using IXLAVO.Integriti.Common;
using IXLAVO.Integration.Util;
using Timer = System.Threading.Timer;
using IXLAVO.Integriti.DbObjects;
using EventData = IXLAVO.Integriti.Integration.Interface.EventData;
using Transitions = IXLAVO.Integriti.Integration.Interface.Transitions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KeyWatcherPlugin.KWReporting;
using IXLAVO.Util;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace KeyWatcherPlugin
{
    /// <summary>
    /// Monitor that polls the Microwater gatekeeper event log for events.  Translates those events to an
    /// Integriti event and sends that event to the host to store in the event log.
    /// </summary>
    public class KeyWatcherEventLogMonitor
    {
        /// <summary>
        /// Each wait, whether the poll sleep or the wait for a connection, lasts up to this long
        /// unless its event is signalled first.
        /// </summary>
        private const int POLL_INTERVAL_TIME_MS = 5000; // MS between each poll

        private const IXLAVO.Integriti.DbObjects.ReviewBase.Transitions CONNECTED_EVENT = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Integration_PersistedConnectionRestored;

        private readonly DeviceInfo m_deviceInfo;
        private readonly KeyWatcherSystemData m_systemData;

        /// <summary>
        /// Volatile because Shutdown sets it on the caller's thread and the monitor thread reads it
        /// between steps.
        /// </summary>
        private volatile bool m_disposing;

        private Thread         m_monitorThread;     // Thread that runs the log monitor
        private AutoResetEvent m_apiReadyEvent;     // Event set when the api interface pager is initialised
        private AutoResetEvent m_connectEvent;      // Event used to detect plugin connections
        
        private IApi             m_Api;             // Reference to the Integriti Api
        private IHostInterface   m_hostInterface;   // Reference to the host interface
        private KeyWatcherPluginDescription.ConnectionStatus m_monitorStatus;   // Monitor status object used to specify the status to the host
        private KeyWatcherUserMonitor m_userMonitor;

        private LoggingOracle                       m_LoggingOracle;      // Reference to the loggingOracle - gets sent log messages and
                                                                          // writes it to the plugin log if logging is enabled
  // Time of the last observed transition in the event log.
        private SiteTransactionPair m_lastSTransactionPair = null;

        /// <summary>
        /// Compared against a transaction's event category, not its event code, by IsAlarm.
        /// </summary>
        private List<int> alarmCodes = new List<int> { 4, 20, 21, 7 };

        /// <summary>
        /// Starts empty and is replaced by the parsed ValidEvents list in the constructor before
        /// the thread starts, so the thread only ever reads the parsed list.
        /// </summary>
        private List<KWReporting.KWEventCategories> m_eventCategories = new List<KWReporting.KWEventCategories>{};

        public KeyWatcherEventLogMonitor(IApi api, DeviceInfo deviceInfo, KeyWatcherSystemData systemData, IHostInterface hostInterface, KeyWatcherPluginDescription.ConnectionStatus status,
             LoggingOracle loggingOracle, KeyWatcherUserMonitor userMonitor)
        {
            m_userMonitor = userMonitor;
            m_Api = api;
            m_deviceInfo = deviceInfo;
            m_systemData = systemData;
            m_hostInterface = hostInterface;
            m_monitorStatus = status;
            m_LoggingOracle = loggingOracle;

            m_LoggingOracle.WriteToLog(LogLevel.Error, m_systemData.DeviceData.KeyWatcherSiteName
                + " : SystemDate start of monitor");

            // This check must come before init, because init indexes SiteNameToIDMap by this name
            // and would throw if it were missing.
            if (!systemData.SiteNameToIDMap.Keys.Contains(m_systemData.DeviceData.KeyWatcherSiteName))
            {
                m_monitorStatus.SetEventLogState(DeviceState.Failed, "Failed: unable to initialise due to insufficient initialisation values.");
                return;
            }

            // init fails unless the connection has already started. The constructor then returns
            // without creating the events or the thread, so Shutdown's null-thread check skips
            // signalling.
            if (!init())
            {
                m_monitorStatus.SetEventLogState(DeviceState.Failed, "Failed: unable to initialise the plugin connection to the host.");
                return;
            }

            // Only transactions whose category is in this list are forwarded. If ValidEvents
            // yields no categories, nothing is logged.
            m_eventCategories =  Misc.ConvertCommaSeparatedStringToEnumList<KeyWatcherPlugin.KWReporting.KWEventCategories>(m_systemData.DeviceData.ValidEvents);

            // Init the api ready event
            m_apiReadyEvent = new AutoResetEvent(false);
            // Both events are created before the thread starts, because the thread proc and
            // CheckConnection wait on them.
            m_connectEvent = new AutoResetEvent(false);
            m_monitorThread = new Thread(EventLogMonitorThreadProc);
            m_monitorThread.Start();
        }

        /// <summary>
        /// The proc run by the monitor thread
        /// </summary>
        public void EventLogMonitorThreadProc()
        {
            try
            {
                // Set the status of the monitor
                m_monitorStatus.SetEventLogState(DeviceState.Online, "");
                m_LoggingOracle.WriteReview(m_systemData.DeviceData.KeyWatcherSiteName + " : Integration start", null, null, Transitions.IntegrationEvent, Levels.Info, DateTimeOffset.Now);

                while (!m_disposing)
                {
                    // The connection is fetched from the shared manager on each pass rather than
                    // cached, so each poll uses whatever connection the manager currently holds
                    // for this device.
                    KeyWatcherConnection connection = KeyWatcherConnectionManager.Instance.GetConnection(m_systemData.DeviceData, m_deviceInfo.ID);
                    // CheckConnection is only entered when the connection has not started. It
                    // blocks until it has.
                    if(!connection.Started)
                    { 
                        CheckConnection(connection);
                    }

                    // Get the latest transactions from the event log db
                    List<KeyWatcherPlugin.KWReporting.MW_Transaction> latestTrans = GetLatestTransactions(connection);
                    // Rechecked after the fetch so a shutdown during the query does not log a
                    // batch.
                    if(m_disposing)
                    {
                        return;
                    }

                    foreach (var trans in latestTrans)
                    {
                        // The category is cast to the enum and tested against the enabled list.
                        // Transactions outside it are dropped silently.
                        if (m_eventCategories.Contains((KWReporting.KWEventCategories)trans.mEventCategory))
                        {
                            Transitions integritiTransition = GetIntegritiEvent(trans);
                            string transDescr = TransactionToString(trans);
                            // The prefix follows IsAlarm: a transaction with category 4 becomes
                            // "User Alarm ..." and any category outside 4, 7, 20 and 21 becomes
                            // "User Event ...".
                            transDescr = IsAlarm(trans) ? "User Alarm " + transDescr : "User Event " + transDescr;

                            // This is a reverse lookup in the user monitor's map: it takes the
                            // first Integriti key whose KeyWatcher user ID equals mUser1ID. If
                            // there is no match, or no user monitor, the result is the key type's
                            // default or 0.
                            long integritiUserID = m_userMonitor != null ? m_userMonitor.m_integritiToKeyWatcherUserMap.Where(key => key.Value.ID == trans.mUser1ID).Select(key => key.Key).FirstOrDefault() : 0;

                            // The KeyWatcher timestamp's ticks are taken as UTC (offset zero),
                            // then converted to local time. For example, a stored 10:00 becomes
                            // 20:00 at a +10:00 local offset.
                            DateTimeOffset dtTrans = new DateTimeOffset(trans.mDateTimeKWT.Ticks, TimeSpan.Zero);
                            EventData eventData = new EventData(transDescr, m_deviceInfo, null,
                                integritiTransition, Levels.User, dtTrans.ToLocalTime())
                            {
                                UserID = integritiUserID
                            };
                            m_LoggingOracle.WriteReview(eventData);
                        }
                    }
                    // Sleeps up to five seconds between polls. Shutdown sets this AutoResetEvent
                    // to end the wait early, and the loop condition then sees m_disposing.
                    m_apiReadyEvent.WaitOne(POLL_INTERVAL_TIME_MS);
                }
            }
            catch (Exception ex)
            {
                // An exception raised while shutting down is expected, so the thread just exits
                // without reporting.
                if (m_disposing)
                {
                    return;
                }
                // Any other exception is reported three ways: to the host log, as a Failed
                // event-log state, and as a review entry. The flag is then set so
                // GetLatestTransactions returns nothing afterwards.
                m_hostInterface.LogMessage(LoggingLevel.Error, String.Format("EventLogMonitor exception: {0}\nStack trace: {1}", ex.Message, ex.StackTrace));
                m_monitorStatus.SetEventLogState(DeviceState.Failed, ex.Message);
                m_LoggingOracle.WriteReview("Plugin exception: " + ex.Message, null, null, Transitions.IntegrationEvent, Levels.Info, DateTimeOffset.Now);

                m_disposing = true;
            }
        }

        /// <summary>
        /// Convert Microwater transaction to an Integriti transition to be logged against the device
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        private IXLAVO.Integriti.Integration.Interface.Transitions GetIntegritiEvent(KWReporting.MW_Transaction trans)
        {
            // The alarm flag depends on the event category, while the switch below depends on the
            // event code. Both together choose the transition.
            bool alarmTrans = IsAlarm(trans);

            switch ((KWReporting.KWEventCodes)trans.mEventCode)
            {
                // Every key-removal code, including denials and illegal removals, maps to the
                // removed transition. The alarm or event variant is chosen by category.
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE:
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE_ILLEGAL:
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE_NOT_TAKEN:
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE_EMERGENCY_RELEASE:
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE_INVALIDKEY:
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE_DENIED_SKR:
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE_DENIED_NO_NOTE:
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE_DENIED_SEC_TER_PERMISSION:
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE_OUT_LIMIT_EXCEEDED:
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE_DENIED_NO_NOTE_COMMENT:
                case KWReporting.KWEventCodes.EVENT_KEY_REMOVE_GRP_INTRLCK_BY_USER_NO_SVR_RESP:
                
                
                    if (!alarmTrans)
                    {
                        return Transitions.KeylockerKeyRemovedEvent;
                    }
                    return Transitions.KeylockerKeyRemovedAlarm;

                // Every key-return code, including the wrong-slot, overdue and not-returned
                // variants, maps to the returned transition. The alarm or event variant is chosen
                // by category.
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_NOT_RETURNED:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_VIOLATION:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_INVALIDKEY:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_MISSING_NOTE:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_NR_WRONG_KWT:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_NR_WRONG_BOX:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_NR_WRONG_SLOT:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_DENIED_SEC_TER_PERMISSION:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_DENIED_SKR:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_DENIED_NO_NOTE:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_VIOLATION_PERMISSION:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_INCONSISTENT:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_MISSING_NOTE_COMMENT:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_DENIED_NO_NOTE_COMMENT:
                case KWReporting.KWEventCodes.EVENT_KEY_RETURN_OVERDUE:
                    
                    if (!alarmTrans)
                    {
                        return Transitions.KeylockerKeyReturnedEvent;
                    }
                    return Transitions.KeylockerKeyReturnedAlarm;

                // The not-opened code is grouped with opened, so both give a door-open transition.
                case KWReporting.KWEventCodes.EVENT_BOX_DOOR_NOT_OPENED:
                case KWReporting.KWEventCodes.EVENT_BOX_DOOR_OPENED:
                    if (!alarmTrans)
                    {
                        return Transitions.KeylockerDoorOpenEvent;
                    }
                    return Transitions.KeylockerDoorOpenAlarm;

                // Door-close codes give the same transition whatever the category; there is no
                // alarm variant.
                case KWReporting.KWEventCodes.EVENT_BOX_DOOR_NOT_CLOSED:
                case KWReporting.KWEventCodes.EVENT_BOX_DOOR_CLOSED:
                    return Transitions.KeylockerDoorClose;

                // Any code not listed, including values with no enum member, falls back to
                // InputActive, or to Alarm for alarm categories.
                default:
                    if (!alarmTrans)
                    {
                        return Transitions.InputActive;
                    }
                    return Transitions.Alarm;
            }
        }

        /// <summary>
        /// Shutdown the monitor
        /// </summary>
        public void Shutdown()
        {
            m_disposing = true;
            if (m_monitorThread != null)
            {
                // The event is only signalled if the thread was started; if the constructor
                // returned early, the event was never created. The thread itself is not joined
                // here.
                m_apiReadyEvent.Set();          // First trigger the wait on api so it can abort
            }
        }

        /// <summary>
        /// Wait until the the connection is ready for a transaction query (Name is a hangover from previous communications models)
        /// </summary>
        /// <param name="connection"></param>
        private void CheckConnection(KeyWatcherConnection connection)
        {
            // Subscribe to changes in the api status
            connection.StatusUpdated += OnConnectionStatusChanged;

            // This is horrible, but the only way to wait for an event that may happen on another thread
            while (!connection.Started)
            {
                // The status callback signals this event. The loop rechecks Started after each
                // signal or five-second timeout, so a missed signal only delays progress and does
                // not block it.
                m_connectEvent.WaitOne(POLL_INTERVAL_TIME_MS);
            }
            // Unsubscribes once the connection has started, so repeated calls do not stack
            // handlers.
            connection.StatusUpdated -= OnConnectionStatusChanged;
        }

        /// <summary>
        /// Callback for changes in the connection status
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnConnectionStatusChanged(object sender, EventArgs e)
        {
            // Runs on whichever thread raises StatusUpdated and only wakes the waiter; Started is
            // read by the waiting loop.
            m_connectEvent.Set();
        }

        /// <summary>
        /// Incorporate the site ids and pass to monitors so connection handler confirms site id
        /// </summary>
        /// <returns></returns>
        private bool init()
        {
            KeyWatcherConnection connection = KeyWatcherConnectionManager.Instance.GetConnection(m_systemData.DeviceData, m_deviceInfo.ID);
            // Unlike the thread proc, init does not wait: a connection that exists but has not
            // started counts as a failure.
            if (m_disposing || connection == null || !connection.Started)
            {
                m_LoggingOracle.WriteToLog(LogLevel.Error, m_systemData.DeviceData.KeyWatcherSiteName + " : Plugin init failed for unique site id, name: " + m_systemData.DeviceData.KeyWatcherSiteName
                    + ", wrong incoming kw site id.");

                return false;
            }

            // Safe because the constructor confirmed this key exists before calling init.
            SiteDetails details = m_systemData.SiteNameToIDMap[m_systemData.DeviceData.KeyWatcherSiteName];
            // Fixes the polling start point at the newest transaction present at startup. The pair
            // is what every later poll passes to the connection.
            m_lastSTransactionPair = new SiteTransactionPair(details.ID, connection.GetLatestTransactionKey(details.ID, m_LoggingOracle));

            return true;
        }

        /// <summary>
        /// Gets the transaction transaction from database after the last recorded transaction.
        /// </summary>
        /// <returns></returns>
        public List<KeyWatcherPlugin.KWReporting.MW_Transaction> GetLatestTransactions(KeyWatcherConnection connection)
        {
            var latest = new List<KeyWatcherPlugin.KWReporting.MW_Transaction>();

            // A null connection or shutdown yields an empty list, so the caller's foreach does
            // nothing.
            if (m_disposing || connection == null)
            {
                return latest;
            }
            latest.AddRange(connection.GetLatestSiteTransactions(m_lastSTransactionPair, m_LoggingOracle));
            // Sorts ascending by KeyWatcher timestamp so reviews are written oldest first. OrderBy
            // is stable, so equal timestamps keep the order the connection returned.
            var transactions = latest.OrderBy(t => t.mDateTimeKWT).ToList();

            return transactions;
        }

        /// <summary>
        /// Is transaction alarm item
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        public bool IsAlarm(KeyWatcherPlugin.KWReporting.MW_Transaction trans)
        {
            // Membership test only. For example, category 20 counts as an alarm and category 5
            // does not.
            return alarmCodes.Contains(trans.mEventCategory);
        }

        /// <summary>
        /// Converts transaction to useful string
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        public string TransactionToString(KeyWatcherPlugin.KWReporting.MW_Transaction trans)
        {
            if (trans == null)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            // Finds the configured site whose ID matches the transaction's site and takes its
            // name. With no match this is null and the Board part is omitted.
            string boardDescr = m_systemData.SiteNameToIDMap.Where(key => key.Value.ID == trans.mSiteID).Select(key => key.Value.Name).FirstOrDefault()?.ToString();
            // The enum name is turned into words, so EVENT_KEY_RETURN_OVERDUE becomes "KEY RETURN
            // OVERDUE". An undefined code prints as its number.
            sb.Append(((KWReporting.KWEventCodes)trans.mEventCode).ToString().Replace("EVENT_", "").Replace("_", " "));
            sb.Append(boardDescr != null ? ". Board: " + boardDescr : "");
            // The KWT user ID is shown only when mUser1ID is not -1, which marks no user.
            sb.Append(trans.mUser1ID != -1 ? ". Thumb: " + trans.mUser1KWTUserID : "");
            // The names are shown only if their concatenation is not blank. Trim removes the
            // joining space when only one name is present.
            sb.Append(!string.IsNullOrWhiteSpace(trans.mUser1FName + trans.mUser1LName) ? ". User: " + (trans.mUser1FName + " " + trans.mUser1LName).Trim() : "");

            // Exact type comparison, so a subclass of these transaction types matches none of the
            // branches and gets no key details.
            if (trans.GetType().Equals(typeof(KeyWatcherPlugin.KWReporting.MW_TransKey)))
            {
                KeyWatcherPlugin.KWReporting.MW_TransKey temp = (KeyWatcherPlugin.KWReporting.MW_TransKey)trans;
                // The leading separator is added only when a key or slot is present. For key 3,
                // box 2, slot 7 the suffix is ". Key: 3. Box: 2. Slot: 7".
                if (temp.mKeyNo != -1 || temp.mSlotNo != -1)
                {
                    sb.Append(". ");
                }
                sb.Append(temp.mKeyNo != -1 ? "Key: " + temp.mKeyNo.ToString() : "");
                sb.Append(temp.mBoxNo != -1 ? ". Box: " + temp.mBoxNo.ToString() : "");
                sb.Append(temp.mSlotNo != -1 ? ". Slot: " + temp.mSlotNo : "");
            }
            else if (trans.GetType().Equals(typeof(KeyWatcherPlugin.KWReporting.MW_TransAlarm)))
            {
                KeyWatcherPlugin.KWReporting.MW_TransAlarm temp = (KeyWatcherPlugin.KWReporting.MW_TransAlarm)trans;
                if (temp.mKeyNo != -1 || temp.mSlotNo != -1)
                {
                    sb.Append(". ");
                }
                sb.Append(temp.mKeyNo != -1 ? "Key: " + temp.mKeyNo.ToString() : "");
                sb.Append(temp.mBoxNo != -1 ? ". Box: " + temp.mBoxNo.ToString() : "");
                sb.Append(temp.mSlotNo != -1 ? ". Slot: " + temp.mSlotNo : "");
            }
            else if (trans.GetType().Equals(typeof(KeyWatcherPlugin.KWReporting.MW_TransSystem)))
            {
                 KeyWatcherPlugin.KWReporting.MW_TransSystem temp = (KeyWatcherPlugin.KWReporting.MW_TransSystem)trans;
                 sb.Append(temp.mBoxNo != -1 ? "Key: " + temp.mBoxNo.ToString() : "");
            }
            // Lowercases and then title-cases the whole string, for example "Key Return Overdue.
            // Board: ...". Names and labels come out with only their first letters capitalised.
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(sb.ToString().ToLower());

        }
    }

}
