/*
 * Polls a Salto server's DBAudit trail on a background thread and turns each new audit record into
 * an Integriti review. Start resolves the last processed event ID, first from the entity manager
 * and then from the server, and launches EventManagerThreadProc. That procedure requests batches
 * of up to HISTORYCOUNT records after that ID every THREADINTERVAL milliseconds until Stop clears
 * _running and signals _updateTrigger. ProcessAuditTrails matches each record's door against the
 * entity manager's door map and its operation code against PreDefinedSaltoEventOperations, builds
 * the review with GenerateEventDataForAuditTrail and advances the persisted last ID. Door serials
 * whose operation carries a state change are collected per batch and reported through
 * AuditStateChanges, while controller time zones and subject names are cached in dictionaries as
 * records are processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Common;
using Sentinels;
using LogLevel = IXLAVO.Logging.LogLevel;
using Transitions = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions;

namespace SaltoPlugin
{
    /// <summary>
    /// Holds one device's polling state: the connection used for requests, the status object
    /// updated on start and on failure, and the last processed event ID that decides which audit
    /// records are still new.
    /// </summary>
    public class SaltoEventManager
    {
        #region CONSTANTS
        /// <summary>
        /// Milliseconds the polling loop waits between requests; Stop cuts the wait short by
        /// signalling _updateTrigger.
        /// </summary>
        private const int THREADINTERVAL = 5000;
        /// <summary>
        /// Milliseconds waited after an exception in the polling loop before the loop checks
        /// _running again.
        /// </summary>
        private const int RECOVERERROR = 30000;
        /// <summary>
        /// Maximum number of audit records asked for in each poll, sent as the cnt attribute by
        /// CreateRequest.
        /// </summary>
        private const int HISTORYCOUNT = 100;
        #endregion

        #region VARIABLES
        private DeviceInfo _deviceInfo;
        private IApi _api;
        private LoggingOracle _loggingOracle;

        /// <summary>
        /// Set true only when the thread procedure begins, and cleared by Stop or by an exception
        /// in the loop; volatile so that a clear made from another thread is seen by the polling
        /// thread.
        /// </summary>
        private volatile bool _running = false;
        private Thread _eventManagedThread = null;
        /// <summary>
        /// Created in Start before the thread launches; it lets Stop wake the thread from either
        /// wait at once instead of after the full interval.
        /// </summary>
        private AutoResetEvent _updateTrigger;
        /// <summary>
        /// Receives the event manager's state: Ok when the thread starts, and a failure message
        /// when Start cannot proceed or the loop throws.
        /// </summary>
        private SaltoPersistedConnection.ConnectionStatus _status;
        private SaltoConnection _saltoConnection;
        private SaltoEntityManager _saltoEntityManager;
        /// <summary>
        /// Highest audit event ID already handled; records at or below it are skipped, and every
        /// change after Start goes through SetLastEventID so the entity manager keeps the same
        /// value. Zero means no ID is known yet.
        /// </summary>
        private int _lastTaskID = 0;
        #endregion

        /// <summary>
        /// Maps a subject serial to the name returned by the server, so a serial resolved once is
        /// answered from here afterwards; entries are never removed.
        /// </summary>
        Dictionary<String, String> UsernameCache = new Dictionary<string, string>();
        /// <summary>
        /// Controller ID to time zone, filled in bulk by LoadTimezones when the thread starts and
        /// topped up on demand by GenerateEventDataForAuditTrail.
        /// </summary>
        private Dictionary<int, TimeZoneInfo> _summerTimeEntityCache = new Dictionary<int, TimeZoneInfo>();

        #region EVENTS
        /// <summary>
        /// Raised at most once per batch with the decrypted door serials whose events changed door
        /// state; handlers run on the thread that processes the batch.
        /// </summary>
        public EventHandler<IXLAVO.Util.EventArgs<HashSet<String>>> AuditStateChanges;
        #endregion

        #region CONSTRUCTOR / INIT
        /// <summary>
        /// Only stores its arguments; nothing runs until Start is called with an entity manager.
        /// </summary>
        public SaltoEventManager(DeviceInfo deviceInfo, IApi api, LoggingOracle loggingOracle, SaltoPersistedConnection.ConnectionStatus status, SaltoConnection connection)
        {
            _deviceInfo = deviceInfo;
            _api = api;
            _status = status;
            _saltoConnection = connection;
            _loggingOracle = loggingOracle;
        }
        #endregion

        #region PUBLIC PROPERTIES
        /// <summary>
        /// Reads false until the polling thread has actually begun, even after Start has returned.
        /// </summary>
        public bool Running { get { return _running; } }
        #endregion

        /// <summary>
        /// Queries every controller in one session and replaces the whole cache, so any on-demand
        /// entries added earlier are discarded.
        /// </summary>
        private void LoadTimezones()
        {
            List<ControllerBase> controllers;
            using (var session = _api.CreateSession())
            {
                // ToList forces the query while the session is still open; the dictionary is built
                // after the session is disposed.
                controllers = session.Query<ControllerBase>().ToList();
            }

            _summerTimeEntityCache = controllers.ToDictionary(controller => controller.ID, controller => controller.TimeZone);
        }

        /// <summary>
        /// Lookup table from Salto operation code to description, Integriti transition, review type
        /// and door state change. ProcessAuditTrails takes the first entry whose Code matches, so a
        /// code not listed here is logged and skipped. Only entries with a state change other than
        /// None cause their door to be reported through AuditStateChanges.
        /// </summary>
        public static List<SaltoEventOperation> PreDefinedSaltoEventOperations = new List<SaltoEventOperation>
         {
            new SaltoEventOperation(16, "1st door-held-open ended", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(17, "2nd door-held-open ended", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(18, "DK Timer ended", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(19, "Command sent and you muster the door then unlock", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(20, "Card with 'DOTL expiration' property attempt to open & door is locked", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(21, "Card with 'door opening time' property \r\nattempt to open & door is closed", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(22, "Card access and the reader is for\r\nexit-sense use only, no door lock", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(23, "Connected gate is closing", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(24, "Input expansion module is disconnected", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(25, "Battery level is Critically Low", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(26, "Event log is full/saturated", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(27, "Connected gate is open", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(28, "Access mode changed to ‘In’", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(29, "Access by escort card", Transitions.PanelSubsystemWarningOpenEnded, ReviewTypes.Entity, SaltoDoorStateChange.Opened),
            new SaltoEventOperation(33, "1st door-held-open started", Transitions.PanelSubsystemWarningStarted, ReviewTypes.Controller, SaltoDoorStateChange.Closed),
            new SaltoEventOperation(34, "2nd door-held-open started", Transitions.PanelSubsystemWarningStarted, ReviewTypes.Controller, SaltoDoorStateChange.Closed),
            new SaltoEventOperation(35, "DK timer  started", Transitions.PanelSubsystemWarningStarted, ReviewTypes.Controller, SaltoDoorStateChange.Closed),
            new SaltoEventOperation(36, "Command sent and you are mustering the room", Transitions.PanelSubsystemWarningStarted, ReviewTypes.Controller, SaltoDoorStateChange.Closed),
            new SaltoEventOperation(37, "Connected gate is opening", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(38, "Input expansion module is connected", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(39, "Door/panel power-on", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(40, "Battery level is Low", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(41, "Low Temperature", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(32, "Event log is full/saturation alarm", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(47, "Battery level is Normal", Transitions.DR_ArmToDisarm, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(48, "Door / panel power-off", Transitions.UR_Ping_To_Fail, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(49, "Forcing Encryption for door", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(50, "Global antipassback door disabled", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(51, "Global antipassback door enabled", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(54, "Fire alarm ended (in OPEN DOORS mode)", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(55, "Fire alarm ended (in LOCK DOORS mode)", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(79, "Online door lost communication with the SVN", Transitions.DR_ArmToDisarm, ReviewTypes.Controller, SaltoDoorStateChange.ConnectionLost),
            new SaltoEventOperation(80, "Online door communication with the SVN recovered", Transitions.UR_Ping_To_Fail, ReviewTypes.Controller, SaltoDoorStateChange.ConnectionRecovered),
            new SaltoEventOperation(65, "In alarm mode after emergency code entered on door", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(66, "Command to reset database has been sent to the cylinder", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(68, "Battery is being changed on the lock", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(56, "In alarm mode after emergency code entered on door", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(57, "Command to reset database has been sent to the cylinder", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(58, "Fire alarm started with emergency code on the door", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(59, "Wireless board has lost connection with the lock", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(72, "Low Battery cylinder found in tamper mode", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(118, "Access mode set to ‘Auditing’", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(8, "Emergency access by card", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(69, "Killbox failsafe operated", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(76, "Access mode set to ‘In’", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None), 
            new SaltoEventOperation(99, "Access mode set to ‘Out’",Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None), 
            new SaltoEventOperation(78, "Privacy door mode set to ‘ON’ by card", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None), 
            new SaltoEventOperation(70, "Privacy door mode set to ‘ON’ by jdoe", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None), 
            new SaltoEventOperation(104, "Card updated on lock. Online component event", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None), 
            new SaltoEventOperation(81, "Private door mode set to ‘ON’", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(82, "Privacy door mode set to ‘ON’ by timetable", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(83, "Privacy door mode set to ‘OFF’", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(84, "Privacy door mode set to ‘OFF’ by timetable", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(85, "Unlock card did not have its PDA updated", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(87, "PIN required for privacy handle use", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(88, "PIN verification has failed or timed out", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(89, "Blocked card found for privacy handle use", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(90, "Unexpected UHF code or command received", Transitions.PanelSubsystemWarningForced, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(91, "Privacy handle operation attempted without valid unlock card", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(92, "Card attempting to open door is from another installation", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(93, "Job card operation successful", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(95, "Card access attempt while door in ‘Private’ Mode", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(96, "NDC handler executed", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(97, "Card read but not recorded (no history card)", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(98, "EA disable card updated", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(100, "Alarm handler executed", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(101, "Card has door bypass flag", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(102, "Sabotage/Telemetry-Tamper detected", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(103, "Privacy and/or cancel handle user override", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(107, "Handle alarm start", Transitions.PanelSubsystemWarningOpenStarted, ReviewTypes.Entity, SaltoDoorStateChange.None),
            new SaltoEventOperation(111, "Knob alarm start", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(112, "Privacy/Cancel button pressed", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(113, "Door closed", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(114, "Knob alarm end", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(115, "Job Card add in user bypass not allowed", Transitions.UnusedTransition, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(116, "Handle alarm end", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(117, "genuine operation", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(119, "Two battery levels are Low", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(42, "Forced door detected", Transitions.PanelDoorForcedOpen, ReviewTypes.Controller, SaltoDoorStateChange.None),
            new SaltoEventOperation(60, "Intrusion alarm in device started", Transitions.PanelSubsystemAlarmStarted, ReviewTypes.Controller, SaltoDoorStateChange.IntrusionStarted),
            new SaltoEventOperation(61, "Tamper alarm in device started", Transitions.PanelSubsystemAlarmStarted, ReviewTypes.Controller, SaltoDoorStateChange.TamperStarted),
            new SaltoEventOperation(62, "DOTL alarm in device started", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.DOTLStarted),
            new SaltoEventOperation(63, "DOTL alarm in device ended", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.DOTLEnded),
            new SaltoEventOperation(64, "Intrusion alarm in device ended", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.IntrusionEnded),
            new SaltoEventOperation(67, "Tamper alarm in device ended", Transitions.PanelSubsystemMiscStarted, ReviewTypes.Controller, SaltoDoorStateChange.TamperEnded)

        };
        #region START / STOP
        /// <summary>
        /// Starts the event handling loop
        /// </summary>
        public void Start(SaltoEntityManager entityManager)
        {
            // Without an entity manager there is no door map and no persisted ID, so the failure
            // is reported on the status and no thread starts.
            if (entityManager == null)
            {
                _status.SetEventManagerState(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.ConnectionStatus_Failed_Message, "Event Manager not in an Integriti Context");
                _loggingOracle.WriteToLog(LogLevel.Error, "Salto Device " + _deviceInfo.Id + ": could not start Event Manager because Event manager not in an Integriti Context");
                return;
            }
            _saltoEntityManager = entityManager;

            // A stored ID lets polling resume where it stopped; zero falls back to asking the
            // server.
            _lastTaskID = entityManager.GetLastEventID();

            if (_lastTaskID == 0)
            {
                // GetLastTaskID returns 0 when the server has no records, and polling then begins
                // from 0; only -1 stops the start.
                _lastTaskID = GetLastTaskID();
            }

            if (_lastTaskID == -1)
            {
                _status.SetEventManagerState(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.ConnectionStatus_Failed_Message, "Could not get last task ID");
                _loggingOracle.WriteToLog(LogLevel.Error, "Salto Device " + _deviceInfo.Id + ": could not start Event Manager because last Task ID not obtainable");
                return;
            }

            // The trigger must exist before the thread runs, since the loop waits on it.
            _updateTrigger = new AutoResetEvent(false);
            _eventManagedThread = new Thread(new ThreadStart(EventManagerThreadProc));
            _eventManagedThread.Start();
        }

        /// <summary>
        /// Updates the in-memory ID and the entity manager's copy together, so a later Start
        /// resumes after this event.
        /// </summary>
        public void SetLastEventID(int eventID)
        {
            _lastTaskID = eventID;
            _saltoEntityManager.SetLastEventID(_lastTaskID);
        }

        #endregion

        #region THREAD PROCEDURE HANDLING
        /// <summary>
        /// Asks the server for a single DBAudit record and returns its EventID as the starting
        /// point. Returns -1 when no response arrives or the server reports an exception, and 0
        /// when the list is empty; Start treats only -1 as fatal.
        /// </summary>
        private int GetLastTaskID()
        {
            var xLastTask = new XElement("Root",
                new XElement("Target", "DBAudit"),
                new XElement("Attributes", new XElement("cnt", 1),new XElement("lfiu", 1)));

            var lastTaskResponse = _saltoConnection.SendSaltoGenericRequest<SaltoDBAuditTrailList>(xLastTask);

            if (lastTaskResponse == null)
                return -1;

            if (lastTaskResponse.HasException)
            {
                _loggingOracle.WriteToLog(LogLevel.Critical, "Error loading last task: " + (lastTaskResponse.Exception.Code ?? "No Error Details") + ":" + (lastTaskResponse.Exception.Message ?? "No Long Error Details"));
                return -1;
            }

            if (!lastTaskResponse.Params.EventList.Any())
                return 0; // No events, return blank ID

            return lastTaskResponse.Params.EventList.First().EventID;
        }

        /// <summary>
        /// Stops the event handling thread from running
        /// </summary>
        public void Stop()
        {
            // Clearing the flag alone would leave the thread asleep for up to THREADINTERVAL or
            // RECOVERERROR milliseconds; setting the trigger wakes it so the loop condition is
            // checked at once. The null check covers a Stop made before Start has created the
            // trigger.
            _running = false;
            _updateTrigger?.Set();
        }

        /// <summary>
        /// The main thread loop that handles pulling back audit trail logs
        /// from Salto
        /// </summary>
        public void EventManagerThreadProc()
        {
            // Set here rather than in Start, so Running turns true only once this procedure is
            // executing.
            _running = true;
            _status.SetEventManagerState(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.ConnectionStatus_Ok,"");
            _loggingOracle.WriteToLog(LogLevel.Info, "Salto Device " + _deviceInfo.Id + ": started event manager thread");

            // Loaded once per thread start; controllers added later are picked up on demand when
            // an event refers to them.
            LoadTimezones();

            while (_running)
            {
                try
                {
                    var requestData = new SaltoDBAuditTrailList();

                    requestData.EventList = new List<SaltoDBAuditTrailEvent>();

                    //This tells him how many we wish to retrieve in 1 query
                    requestData.EventList.Add(new SaltoDBAuditTrailEvent { addInfo3 = HISTORYCOUNT.ToString() });


                    string values = IntegrationSerializeHelper.SerializeItem(requestData);

                    // Requests up to HISTORYCOUNT records after _lastTaskID with both isq and isa
                    // set to 1. For example, with _lastTaskID at 500 the request carries cnt 100
                    // and fiu 500.
                    var response = _saltoConnection.SendSaltoGenericRequest<SaltoDBAuditTrailList>(CreateRequest(HISTORYCOUNT, _lastTaskID, true, true));

                    // A null response is neither logged nor processed; _lastTaskID is unchanged,
                    // so the next poll asks for the same range.
                    if (response != null)
                    {
                        if (response.HasException)
                        {
                            // A server-side error also leaves _lastTaskID unchanged, so those
                            // records are requested again after the wait.
                            _loggingOracle.WriteToLog(LogLevel.Error,"Error loading event logs: " + response.Exception.Code + ":" + response.Exception.Message);
                        }
                        else
                        {
                            ProcessAuditTrails(response); 
                        }
                    }

                    // Returns after THREADINTERVAL milliseconds or as soon as Stop sets the
                    // trigger, whichever comes first.
                    _updateTrigger.WaitOne(THREADINTERVAL);

                }
                catch (Exception ex)
                {
                    // An exception after Stop is treated as part of shutting down: the loop ends
                    // without marking the status failed.
                    if (!_running)
                        break;

                    // With the flag cleared, the loop ends once the wait below returns, so this
                    // thread does not go back to polling after the failure.
                    _running = false;

                    _status.SetEventManagerState(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.ConnectionStatus_Failed_Message, ex.Message);
                    _loggingOracle.WriteExceptionToLog("Lost connection", ex);

                    // Waits up to RECOVERERROR milliseconds, or less if Stop signals, before the
                    // loop condition ends the thread.
                    _updateTrigger.WaitOne(RECOVERERROR);
                }
            }
        }

        /// <summary>
        /// Handles one batch inside a single API session. Records are checked in order, and a
        /// failure in one record is logged while the rest of the batch still runs. Door serials
        /// collected here are raised together after the session is closed.
        /// </summary>
        private void ProcessAuditTrails(SaltoGenericRequestResponse<SaltoDBAuditTrailList> saltoGenericRequestResponse)
        {
            var auditTrails = saltoGenericRequestResponse.Params;

            // Holds decrypted door serials, not Integriti door IDs, for the state-change
            // notification.
            var enabledOperationsList = new HashSet<String>();

            using (var session = _api.CreateSession())
            {
                foreach (var saltoAuditEvent in auditTrails.EventList)
                {
                    // The skip test below compares against _lastTaskID as it is advanced inside
                    // this loop; with _lastTaskID at 500, a batch of 498 to 510 skips 498 to 500
                    // and handles 501 onward.
                    try
                    {
                        //Only process events which have not been processed
                        if (saltoAuditEvent.EventID <= _lastTaskID)
                            continue;

                        // The door map is fetched again for every record; its keys are Integriti
                        // door IDs, as GenerateEventDataForAuditTrail relies on when it loads the
                        // door.
                        var entities = _saltoEntityManager.GetSaltoEntityMap(typeof(Door));

                        var doorKey = saltoAuditEvent.DoorID;

                        // The cached ids can hold one part per entity type, so the door part of
                        // each one is taken before it is compared with the door id in the record.
                        var parentEntities = entities.Where(entity => SaltoSerialEncryptionSupport.DecryptSerial(entity.Value.EntityID, SaltoEntityType.Door) == doorKey);

                        // parentEntities is a deferred query, so Any here and First below each run
                        // the decryption over the map. A record for a door that is not mapped
                        // still advances the last ID, so it is not fetched again.
                        if (!parentEntities.Any())
                        {
                            SetLastEventID(saltoAuditEvent.EventID);
                            continue;
                        }

                        // Matching is by numeric code only, and the first entry with that code
                        // wins.
                        var operation = PreDefinedSaltoEventOperations.FirstOrDefault(c => c.Code == saltoAuditEvent.Operation);

                        if (operation == null)
                        {
                            _loggingOracle.WriteToLog(LogLevel.Info, string.Format("Encountered an unknown operation for device {0}. Operation {1}", _deviceInfo.Id, saltoAuditEvent.Operation));
                            // Unknown operations are logged at Info and then treated as handled.
                            SetLastEventID(saltoAuditEvent.EventID);

                            continue;
                        }

                        // If several mapped doors decrypt to the same serial, only the first is
                        // used for the review and the notification.
                        var parentEntity = parentEntities.First();

                        var ed = GenerateEventDataForAuditTrail(saltoAuditEvent, parentEntity, session, operation);

                        // The review is written before the ID advances, so a throw while building
                        // or writing it leaves _lastTaskID at the previous record. That record is
                        // fetched again on the next poll, unless a later record in the same batch
                        // moves the ID past it.
                        _loggingOracle.WriteReview(ed);

                        SetLastEventID(saltoAuditEvent.EventID);

                        //If the state of the entity is unchanged, dont update list
                        if (operation.StateChange == SaltoDoorStateChange.None)
                            continue;

                        //Add the serial to update list to have control states updated
                        enabledOperationsList.Add(SaltoSerialEncryptionSupport.DecryptSerial(parentEntity.Value.EntityID, SaltoEntityType.Door));
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and the loop moves on to the next record without
                        // advancing _lastTaskID for this one.
                        _loggingOracle.WriteExceptionToLog(string.Format("Error Processing Event:{0}, EventID:{1}\r\n{2}", saltoAuditEvent.DoorID, saltoAuditEvent.SubjectID, saltoAuditEvent.SubjectType), ex);
                    }
                }
            }

            // The event is raised only when at least one door changed state; the HashSet reports a
            // door once even if several of its records arrived in the batch.
            if (enabledOperationsList.Any())
            {
                OnAuditStateChanges(enabledOperationsList);
            }
        }

        /// <summary>
        /// Builds the review for one record. controller is the door map entry: its Key is the
        /// Integriti door ID and its Value name appears in the description. The method loads the
        /// door and its controller's time zone, resolves who caused the event, adjusts the
        /// transition for exit records and picks the inside or outside area and location.
        /// </summary>
        private EventData GenerateEventDataForAuditTrail(SaltoDBAuditTrailEvent auditEvent, KeyValuePair<long, SaltoEntity> controller,
            IApiSession session, SaltoEventOperation preDefindedOperation)
        {
            // The door is loaded through the caller's session, so all records in a batch share one
            // session.
            var door = session.Query<Door>().FirstOrDefault(d => d.ID == controller.Key);

            // A controller missing from the cache is loaded and added under its own ID, so later
            // events for it skip the query. The controller is the door's own (the mapped entity
            // carries no controller ID).
            if (!_summerTimeEntityCache.TryGetValue(door.ControllerID, out TimeZoneInfo timeZone))
            {
                var controllerEntity = session.Query<ControllerBase>().FirstOrDefault(c => c.ID == door.ControllerID);

                timeZone = controllerEntity.TimeZone;
                _summerTimeEntityCache.Add(controllerEntity.ID, timeZone);
            }

            // The record's time is taken as UTC and converted to the controller's wall-clock time;
            // for a controller in a UTC+10 zone, an event at 02:00 UTC becomes 12:00.
            var localTime = new DateTimeOffset(TimeZoneInfo.ConvertTimeFromUtc(auditEvent.EventDateTimeDTO.DateTime, timeZone));

            // userCardNumber stays empty and cardID stays -1 for subject types the switch does not
            // list, which gives a description with no user and UserID 0.
            var userCardNumber = "";
            var cardID = -1L;

            switch (auditEvent.SubjectType)
            {
                // Subject type 0 is first looked up among mapped users by decrypted serial; a
                // match supplies the stored name and its map key as the user ID, otherwise the
                // name comes from the server.
                case 0:
                    var users = _saltoEntityManager.GetSaltoEntityMap(typeof(User));
                    var userFound = users.Where(entity => SaltoSerialEncryptionSupport.DecryptSerial(entity.Value.EntityID, SaltoEntityType.User) == auditEvent.SubjectID);

                    if (!userFound.Any())
                    {
                        userCardNumber = GetUserName(auditEvent);
                    }
                    else
                    {
                        var user = userFound.First();
                        userCardNumber = user.Value.Name;
                        cardID = user.Key;
                    }
                    break;
                // Subject type 2 is never matched against the user map, so its review always has
                // UserID 0.
                case 2:
                    userCardNumber = GetUserName(auditEvent);
                    break;
            }

            // With operation 'Door closed' and a device named Front, an empty name gives 'Door
            // closed for Device Front', and a name Guest gives 'Door closed from user Guest for
            // Device Front'.
            var description = string.IsNullOrWhiteSpace(userCardNumber)
                ? $"{preDefindedOperation.Description} for Device {controller.Value.Name}"
                : $"{preDefindedOperation.Description} from user {userCardNumber} for Device {controller.Value.Name}";
            // Starts from the table's transition, which is later cast to the interface's
            // Transitions enum by its underlying value, so both enums must use the same numbers.
            var integritiTrasition = preDefindedOperation.Transition;


            //Required to overwrite the transitions type since some of the transitions are wrong in integriti
            if (auditEvent.IsExit)
            {
                // Only the three warning transitions are remapped to their door counterparts; any
                // other transition is kept as is, even for exits.
                switch (integritiTrasition)
                {
                    case Transitions.PanelSubsystemWarningOpenStarted:
                        integritiTrasition = Transitions.PanelDoorOpenStarted;
                        break;
                    case Transitions.PanelSubsystemWarningOpenEnded:
                        integritiTrasition = Transitions.PanelDoorOpenEnded;
                        break;
                    case Transitions.PanelSubsystemWarningForced:
                        integritiTrasition = Transitions.PanelDoorForced;
                        break;
                }
            }

            //Outbound Event Data
            var ed = new EventData(
                description,
                _deviceInfo,
                null,
                (IXLAVO.Integriti.Integration.Interface.Transitions)integritiTrasition,
                IXLAVO.Integriti.Integration.Interface.Levels.Green,
                localTime);

            // The review is tied to the door itself: its type, its ID and the user found above,
            // with 0 when none was found.
            ed.EntityTypeID = (int)door.Type;
            ed.EntityID = controller.Key;
            ed.UserID = cardID != -1L ? cardID : 0L;

            // Entry records use the door's inside area and location, and exit records use the
            // outside ones; a missing area or location leaves that field unset.
            var area = !auditEvent.IsExit ? door.InsideArea : door.OutsideArea;

            if (area != null)
                ed.AreaID = area.ID;

            var location = !auditEvent.IsExit ? door.InsideLocation : door.OutsideLocation;

            if (location != null)
                ed.LocationID = location.ID;
            // Granted is decided from the final transition, so an exit remap can change it.
            ed.IsGranted = ReviewBase.GrantedTransitions.Contains(integritiTrasition);

            return ed;
        }

        /// <summary>
        /// Returns the name for the record's subject. A blank SubjectID falls through to
        /// GetCardSerial and a cached serial is answered at once; otherwise one record is fetched
        /// from the server starting at this event's ID with isa set to 0, and its op1Name is used.
        /// </summary>
        private string GetUserName(SaltoDBAuditTrailEvent auditEvent)
        {
            var serial = auditEvent.SubjectID;

            if (string.IsNullOrWhiteSpace(serial))
            {
                return GetCardSerial(auditEvent);
            }

            if (UsernameCache.TryGetValue(serial, out var user))
            {
                return user;
            }

            var xLastTask = CreateRequest(1, auditEvent.EventID, true, false);

            var request = _saltoConnection.SendSaltoGenericRequest<SaltoDBAuditTrailList>(xLastTask);

            // A missing response or a server error returns the placeholder without caching it, so
            // the serial is queried again on its next event.
            if (request == null)
                return "Salto Unknown";

            if (request.HasException)
            {
                _loggingOracle.WriteToLog(LogLevel.Error,"Error loading user name: " + (request.Exception.Code ?? "No Error Details") + ":" + (request.Exception.Message ?? "No Long Error Details"));
                return "Salto Unknown";
            }

            var name = request.Params?.EventList?.FirstOrDefault()?.op1Name;

            if (string.IsNullOrWhiteSpace(name))
            {
                name = "Salto Unknown";
            }

            // A blank name is cached as the placeholder, so that serial is not queried again for
            // the lifetime of this object.
            UsernameCache.Add(serial, name);

            return name;
        }

        /// <summary>
        /// Makes the same one-record request as GetUserName but caches nothing, so each record with
        /// a blank SubjectID costs one request; it returns the record's op1Name or a card
        /// placeholder.
        /// </summary>
        private string GetCardSerial(SaltoDBAuditTrailEvent auditEvent)
        {
            var xLastTask = CreateRequest(1, auditEvent.EventID, true, false);

            var request = _saltoConnection.SendSaltoGenericRequest<SaltoDBAuditTrailList>(xLastTask);

            if (request == null)
                return "Salto Unknown Card";

            if (request.HasException)
            {
                _loggingOracle.WriteToLog(LogLevel.Error, "Error loading card details: " + (request.Exception.Code ?? "No Error Details") + ":" + (request.Exception.Message ?? "No Long Error Details"));
                return "Salto Unknown Card";
            }

            var name = request.Params?.EventList?.FirstOrDefault()?.op1Name;

            if (string.IsNullOrWhiteSpace(name))
            {
                name = "Salto Unknown Card";
            }

            return name;
        }

        /// <summary>
        /// Builds the DBAudit query element shared by the polling loop and the name lookups: count
        /// goes to cnt, lastId to fiu, each flag becomes 1 or 0 in isq and isa, and safeQ is always
        /// 1.
        /// </summary>
        private XElement CreateRequest(int count, int lastId, bool isQuery, bool isAsc)
        {
            var xMain = new XElement("Root",
                 new XElement("Target", "DBAudit"),
                    new XElement("Attributes",
                     new XElement("cnt", count),
                     new XElement("fiu", lastId),
                     new XElement("isq", isQuery ? 1 : 0),
                     new XElement("isa", isAsc ? 1 : 0),
                     new XElement("safeQ", 1)));

            return xMain;
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed by another
        /// thread between check and call does not cause a null invocation. Handlers run
        /// synchronously, so the next poll waits until they return.
        /// </summary>
        private void OnAuditStateChanges(HashSet<string> e)
        {
            var args = new IXLAVO.Util.EventArgs<HashSet<string>>(e);

            var handler = AuditStateChanges;

            handler?.Invoke(this, args);
        }
        #endregion
    }
}
