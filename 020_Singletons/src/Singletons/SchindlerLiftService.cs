/*
 * Runs a lift-access integration as a communication service. Start loads the persisted service
 * data, the card codec reference and the custom field ids, builds the REST client, access
 * synchroniser, card code exporter and port client, and loads the floor review map. TryStart then
 * starts the port client and exporter and begins a 10-second connection poll. Each successful poll
 * that follows a disconnected state subscribes to server messages, either clears or restores
 * per-floor override state depending on how long polling was down, pushes time patterns and starts
 * the periodic floor sync. Server messages are handed to background handlers that push time
 * pattern changes to the remote service. The static TimedOrForced and floorTimedStates
 * dictionaries hold, per floor, whether it follows its scheduled time period (true) or a manual
 * override (false), and the override value with the time it was set; SyncFloorStates compares them
 * with reported states to write FloorState records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace Singletons
{
    /// <summary>
    /// Besides running the service, the class answers controller action support, custom field text
    /// and generic RPC calls, and it passes itself to the clients and helpers it builds so they can
    /// report back through its internal members.
    /// </summary>
    public class SchindlerLiftService : CommunicationServiceBase, IActionSupport, IEntityFieldFormatter, IRPCCommandsHandler
    {
        /// <summary>
        /// Persisted service data, deserialized in Start from the stored service status. Its
        /// SchindlerControllerId is filled in whenever GetOrCreateController reports a new
        /// controller, and the whole object is serialized into every data notification.
        /// </summary>
        private SchindlerServiceData schindlerStatusData;
        private CardCodeExporter cardCodeExporter;
        private LiftAccessSynchroniser liftAccessSynchroniser;
        private ILiftAccessService liftAccessService;
        /// <summary>
        /// Created by StartConnectionTimer with a 10000 ms period and disposed by
        /// StopConnectionTimer and Reset.
        /// </summary>
        private NonReEntrantTimer connectionTimer;
        /// <summary>
        /// Runs SyncFloorStates every PollFrequency seconds. It is started only when a poll
        /// re-establishes the connection and is stopped on disconnect, Reset or a new Start.
        /// </summary>
        private NonReEntrantTimer floorSyncTimer;
        /// <summary>
        /// Set by PollConnection on the first successful poll and cleared only when the failure
        /// limit is exceeded or on Reset. SyncFloorStates, ProcessReviewInserted and
        /// ProcessInvokeAction do nothing while it is false.
        /// </summary>
        private bool isConnected;
        private SchindlerPortClient portClient;
        /// <summary>
        /// Makes the offline handling run once per outage: set when the failure limit is hit, and
        /// reset on the next successful reconnect.
        /// </summary>
        private bool connectionLostReported;
        /// <summary>
        /// Number of failed polls since the last successful one. PollConnection compares it with
        /// MaxPollFailures and resets it to zero on success.
        /// </summary>
        private int consecutiveFailures;
        /// <summary>
        /// Port connection state: On after the port client starts or MarkAsConnected, Maximum after
        /// OnPortDisconnected, Off after Reset. GetRunningState reports Error for anything but On.
        /// </summary>
        private Level2 portState;
        /// <summary>
        /// Maps a (Entity_3_ID, parsed number) pair from a review to the floor text sent to the
        /// remote service. It is replaced once per Start and not refreshed when floors change.
        /// </summary>
        private Dictionary<FloorReviewKey, string> floorReviewMap = new Dictionary<FloorReviewKey, string>();

        public static string ServiceName = ResourceStrings.FromMilliseconds(127221);

        /// <summary>
        /// Static, so it is shared by every instance and survives Stop/Start. A true value means
        /// the floor was last given its group's time period pattern (ApplyGroupFloorStates,
        /// RestoreFloor); false means a manual Lock/Unlock override (ApplyFloorOverride). Entries
        /// are dropped for deleted or unmapped floors and cleared after a long polling gap.
        /// </summary>
        private static readonly Dictionary<LiftFloor, bool> timedOrForced = new Dictionary<LiftFloor, bool>(new LiftFloorComparer());

        /// <summary>
        /// Holds the override value (true means enabled) and the local time it was applied.
        /// SyncFloorStates uses the time for a 3-second grace period, and ApplyGroupFloorStates
        /// uses the value to re-send overrides after a short outage.
        /// </summary>
        public static Dictionary<LiftFloor, Tuple<bool, DateTime>> floorTimedStates = new Dictionary<LiftFloor, Tuple<bool, DateTime>>(new LiftFloorComparer());

        /// <summary>
        /// Holds (time period ID, group ID) pairs. Within this class it only decides whether the
        /// first-seen trace line in ApplyGroupFloorStates is written, and entries are never
        /// removed.
        /// </summary>
        public static HashSet<KeyValuePair<long, long>> processedFloorPairs = new HashSet<KeyValuePair<long, long>>();

        /// <summary>
        /// Time of the last successful poll, shared statically across restarts. DateTime.MinValue
        /// means no poll has succeeded yet, and PollConnection treats that as an unlimited gap.
        /// </summary>
        public static DateTime lastPollTime = DateTime.MinValue;

        /// <summary>
        /// Exposes the base settings object as the integration-specific settings type. The cast
        /// throws if the service was started with settings of another type.
        /// </summary>
        internal SchindlerPORTIntegrationServiceSettings ServiceSettings => (SchindlerPORTIntegrationServiceSettings)(object)settings;

        internal DatabaseManager ServiceHost => context;

        internal SchindlerServiceData _schindlerStatusData
        {
            get => schindlerStatusData;
            set => schindlerStatusData = value;
        }

        /// <summary>
        /// Returns the static dictionary itself, so callers see and change the same per-floor state
        /// this class uses.
        /// </summary>
        public static Dictionary<LiftFloor, bool> TimedOrForced => timedOrForced;

        /// <summary>
        /// With the value 3, failures 1 to 3 only raise a Warning state, and the 4th consecutive
        /// failure takes the service offline.
        /// </summary>
        private int MaxPollFailures => 3;

        /// <summary>
        /// Reacts only when target equals the GUID parsed from a resource string. It then runs a
        /// LiftFloorSync synchronously on the calling thread and returns a fixed resource string.
        /// Any other target returns an empty string, and command and parameter are not read.
        /// </summary>
        public string ExecuteGenericRPCCommand(Guid target, string command, string parameter)
        {
            Guid diagnosticsId = new Guid(ResourceStrings.FromMilliseconds(117766));

            if (target == diagnosticsId)
            {
                LiftFloorSync sync = new LiftFloorSync(Id, context, liftAccessService, this);
                sync.Run();
                return ResourceStrings.FromMilliseconds(117839);
            }
            return "";
        }

        /// <summary>
        /// Accepts every action, so all controller actions reach this service; filtering happens
        /// later in ProcessInvokeAction.
        /// </summary>
        public bool SupportControllerAction(IXLAVO.Integriti.DbObjects.Action action)
        {
            return true;
        }

        /// <summary>
        /// Looks up the field id by name in the seeded id table. An unknown name logs a warning and
        /// returns null, and a value that is not a string also yields null through the as cast.
        /// </summary>
        public string GetCustomFieldText(ICustomFieldProvidor entity, string fieldName)
        {
            int fieldId;
            if (!CustomFieldSeeder.FieldIds.TryGetValue(fieldName, out fieldId))
            {
                Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(117844), fieldName, ResourceStrings.FromMilliseconds(117911)));
                return null;
            }
            return new CustomValueAccessor(entity).GetValue(fieldId) as string;
        }

        /// <summary>
        /// The id lookup uses the indexer, so an unknown field name throws KeyNotFoundException
        /// even when entity is null. Otherwise it returns the first entity-link value for that
        /// field, or null when the entity or its value list is missing.
        /// </summary>
        public EntityLinkCustomFieldValue GetEntityLinkValue(ICustomFieldProvidor entity, string fieldName)
        {
            int fieldId = CustomFieldSeeder.FieldIds[fieldName];

            if (entity == null)
                return null;

            var values = entity.CustomFieldValues;

            if (values == null)
                return null;

            return values.OfType<EntityLinkCustomFieldValue>().FirstOrDefault(value => value.FieldDefinitionID == fieldId);
        }

        /// <summary>
        /// Returns the floor's string value for one fixed custom field, which callers use as the
        /// floor's identifier at the remote service. A missing value, or one equal to a fixed
        /// resource string (compared case-sensitively here, unlike RefreshFloors), returns null
        /// after a debug log; callers treat null as a floor that is not mapped.
        /// </summary>
        public string GetLiftFloorText(LiftFloor liftFloor)
        {
            int fieldId = CustomFieldSeeder.FieldIds[ResourceStrings.FromMilliseconds(118051)];

            var values = liftFloor.CustomFieldValues;

            string text = values?.OfType<StringCustomFieldValue>().FirstOrDefault(value => value.FieldDefinitionID == fieldId)?.Value as string;

            if (text != null)
            {
                if (!string.Equals(text, ResourceStrings.FromMilliseconds(118102)))
                    return text;
            }

            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(118111), liftFloor.Name));
            return null;
        }

        /// <summary>
        /// Running only when both the poll connection and the port are up. For example, isConnected
        /// true with portState Maximum after a port disconnect gives Error.
        /// </summary>
        public RunningStates GetRunningState()
        {
            if (!isConnected)
                return RunningStates.Error;

            if (portState != Level2.On)
                return RunningStates.Error;

            return RunningStates.Running;
        }

        /// <summary>
        /// Builds the status line from the base state: the default value (never started) gives a
        /// translated resource text, any non-On state gives an empty string, and On gives the
        /// connection text, followed by the port suffix when the port state is Maximum.
        /// </summary>
        public string StatusText
        {
            get
            {
                Level2 state = currentState2;
                if (state == default(Level2))
                    return TS.Translate(ResourceStrings.FromMilliseconds(118170));

                if (state != Level2.On)
                    return "";

                string connection = isConnected ? ResourceStrings.FromMilliseconds(118200) : ResourceStrings.FromMilliseconds(118185);
                string text = "";
                text = string.Concat(text, ResourceStrings.FromMilliseconds(13032), connection);
                if (portState == Level2.Maximum)
                {
                    text = string.Concat(text, ResourceStrings.FromMilliseconds(118213));
                    text = string.Concat(text, TS.Translate(ResourceStrings.FromMilliseconds(118218)));
                    text = string.Concat(text, ResourceStrings.FromMilliseconds(35279));
                }
                return text;
            }
        }

        /// <summary>
        /// Every component is built in its own try block, so one failure is logged and leaves that
        /// field null while the others are still created. If the service row cannot be loaded, the
        /// method returns before any component is built.
        /// </summary>
        public override void Start(CommunicationServiceSettings serviceSettings, DatabaseManager databaseManager)
        {
            try
            {
                // Start can run again on an existing instance, so timers from the previous run are
                // stopped first to avoid two syncs running side by side.
                StopFloorSyncTimer();
                liftAccessSynchroniser?.StopTimer();

                // The static per-floor state and last poll time are carried over from any earlier
                // run of this service; they are logged here and deliberately left untouched.
                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(118273), string.Join(ResourceStrings.FromMilliseconds(2954), TimedOrForced.Select(entry => string.Format(ResourceStrings.FromMilliseconds(215401), entry.Key.Name, entry.Value))), ResourceStrings.FromMilliseconds(23328)));
                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(118362), lastPollTime));

                // Context and the ServiceSettings cast are used only after the base start has
                // received the new settings and database manager.
                base.Start(serviceSettings, databaseManager);

                using (ISession session = context.GetSession())
                {
                    CommunicationService service = session.GetObject<CommunicationService>(ServiceSettings.ID);
                    if (service == null)
                    {
                        Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(118403));
                        return;
                    }

                    // Empty or missing stored data, and data that fails to deserialize, both
                    // produce a fresh SchindlerServiceData, so the field is never null once this
                    // block has run.
                    if (string.IsNullOrEmpty(service.Status?.ServiceData))
                    {
                        _schindlerStatusData = new SchindlerServiceData();
                    }
                    else
                    {
                        try
                        {
                            _schindlerStatusData = SerializeHelper.DeserializeItem<SchindlerServiceData>(service.Status?.ServiceData);
                        }
                        catch (Exception e)
                        {
                            _schindlerStatusData = new SchindlerServiceData();
                            Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(118533), ServiceSettings.Name, ServiceSettings.ID);
                        }
                    }

                    // The card codec is stored as a serialized type-and-ID reference and resolved
                    // here. A missing object leaves the codec null with a warning, and a load
                    // exception also resets it to null.
                    if (ServiceSettings.SDLdb_CustomCardCodecSerialized != null)
                    {
                        try
                        {
                            ServiceSettings.SDLdb_CustomCardCodec = session.GetObject(ServiceSettings.SDLdb_CustomCardCodecSerialized.Type, ServiceSettings.SDLdb_CustomCardCodecSerialized.ID) as CustomEnhancement;
                            if (ServiceSettings.SDLdb_CustomCardCodec == null)
                            {
                                Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(118743), ServiceSettings.SDLdb_CustomCardCodecSerialized.ID, ServiceSettings.Name);
                            }
                            else
                            {
                                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(118879), ServiceSettings.SDLdb_CustomCardCodec.Name);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(118934), ServiceSettings.Name);
                            ServiceSettings.SDLdb_CustomCardCodec = null;
                        }
                    }

                    try
                    {
                        // Fills CustomFieldSeeder.FieldIds, which the field lookups in this class
                        // read. A failure is only logged, so later lookups that use the indexer
                        // can throw for unseeded names.
                        CustomFieldSeeder.Seed(context);
                    }
                    catch (Exception e)
                    {
                        Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(119128));
                    }

                    try
                    {
                        // The REST client is the liftAccessService used by polling, syncing and
                        // every pattern update. It receives this service as a callback target.
                        liftAccessService = new SchindlerLiftClient(ServiceSettings.RestAPIURL, ServiceSettings.ClientCertPath, ServiceSettings.CACertificatePath, ServiceSettings.CertificatePassword, ServiceSettings.HttpClientTimeoutSeconds, this);
                    }
                    catch (Exception e)
                    {
                        Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(119187));
                    }

                    try
                    {
                        liftAccessSynchroniser = new LiftAccessSynchroniser(this, databaseManager, this);
                    }
                    catch (Exception e)
                    {
                        Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(119266));
                    }

                    try
                    {
                        // Built after the REST client because it is given liftAccessService. If
                        // the client failed to build, the exporter receives null.
                        cardCodeExporter = new CardCodeExporter(this, liftAccessService, this);
                    }
                    catch (Exception e)
                    {
                        Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(119335));
                    }

                    try
                    {
                        Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(119412), this == null, ServiceSettings == null, databaseManager == null));
                        Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(119546), new object[]
                        {
                            ServiceSettings?.Name,
                            ServiceSettings?.ID,
                            ServiceSettings?.ClientCertPath,
                            ServiceSettings?.RestAPIURL
                        }));
                        // The separate catch blocks only change what is logged;
                        // ArgumentNullException also logs the parameter name. Any failure leaves
                        // portClient null.
                        portClient = new SchindlerPortClient(this, ServiceSettings, databaseManager);
                    }
                    catch (ArgumentNullException e)
                    {
                        Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, string.Concat(ResourceStrings.FromMilliseconds(119700), e.ParamName, ResourceStrings.FromMilliseconds(119789)));
                    }
                    catch (NullReferenceException e)
                    {
                        Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(119810));
                    }
                    catch (Exception e)
                    {
                        Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(119978));
                    }

                    try
                    {
                        // Loaded once from the repository and used only by ProcessReviewInserted
                        // to turn a review into floor text.
                        floorReviewMap = LiftFloorRepository.LoadFloorReviewMap(session);
                    }
                    catch (Exception e)
                    {
                        Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(120037));
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(120122));
            }
        }

        /// <summary>
        /// Order matters. Reset clears any previous run, Disconnected is hooked before the port
        /// client starts so an early disconnect is seen, and the connection timer starts last
        /// because its first poll runs inline. Any exception sets the base state to Maximum, raises
        /// Error with the exception message and returns false.
        /// </summary>
        protected override bool TryStart()
        {
            try
            {
                // Reset returns at once while the base state is still the default, so on a first
                // start it changes nothing and raises no events.
                Reset();
                currentState2 = Level2.On;
                portClient.Disconnected += OnPortDisconnected;
                portClient.Start();
                portState = Level2.On;
                cardCodeExporter.Start();
                // Runs one poll synchronously, so when the remote service is reachable the
                // connection, subscriptions and floor states are set up before TryStart reports
                // Running.
                StartConnectionTimer();

                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(120207));
                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(120316), string.Join(ResourceStrings.FromMilliseconds(2954), TimedOrForced.Select(entry => string.Format(ResourceStrings.FromMilliseconds(215401), entry.Key.Name, entry.Value))), ResourceStrings.FromMilliseconds(23328)));

                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Running, StatusText), true);
                RaiseNotification(new ServiceDataEventArgs(settings.ID, SerializeHelper.SerializeItem<SchindlerServiceData>(_schindlerStatusData)));
                return true;
            }
            catch (Exception e)
            {
                currentState2 = Level2.Maximum;
                Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(120458), settings.Name);
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Error, e.Message), true);
                return false;
            }
        }

        /// <summary>
        /// Tears down in the reverse order of start: message subscription, timers, port client and
        /// its Disconnected handler, synchroniser timer, port state, exporter. Exceptions are
        /// logged and the Stopped state and data notification are still raised.
        /// </summary>
        public override void Reset()
        {
            if (currentState2 == default(Level2))
                return;

            currentState2 = Level2.Off;
            isConnected = false;
            try
            {
                IMessagingServices messaging = context?.MessagingServices;
                // Unsubscribing matches the subscription made by PollConnection, so a later
                // reconnect does not add a second handler.
                if (messaging != null)
                    context.MessagingServices.MessageReceived -= OnMessageReceived;

                StopConnectionTimer();
                StopFloorSyncTimer();
                if (portClient != null)
                {
                    portClient.StopAsync();
                    portClient.Disconnected -= OnPortDisconnected;
                }
                liftAccessSynchroniser.StopTimer();
                portState = Level2.Off;
                cardCodeExporter.Stop();
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(120563), settings.Name);
            }

            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Stopped, StatusText), true);
            RaiseNotification(new ServiceDataEventArgs(settings.ID, SerializeHelper.SerializeItem<SchindlerServiceData>(_schindlerStatusData)));
        }

        /// <summary>
        /// The timer period is PollFrequency seconds converted to milliseconds; for example, 5
        /// gives 5000 ms. The previous timer is disposed first so only one sync timer exists.
        /// </summary>
        private void StartFloorSyncTimer()
        {
            StopFloorSyncTimer();
            floorSyncTimer = new NonReEntrantTimer(SyncFloorStates, ResourceStrings.FromMilliseconds(120668), null, ServiceSettings.PollFrequency * 1000);
        }

        /// <summary>
        /// Polls once immediately, then every 10000 ms through the timer.
        /// </summary>
        private void StartConnectionTimer()
        {
            StopConnectionTimer();
            PollConnection(null);
            connectionTimer = new NonReEntrantTimer(PollConnection, ResourceStrings.FromMilliseconds(120739), null, 10000);
        }

        /// <summary>
        /// Disposing and nulling makes repeated stops harmless; StopFloorSyncTimer follows the same
        /// pattern.
        /// </summary>
        private void StopConnectionTimer()
        {
            connectionTimer?.Dispose();
            connectionTimer = null;
        }

        private void StopFloorSyncTimer()
        {
            floorSyncTimer?.Dispose();
            floorSyncTimer = null;
        }

        /// <summary>
        /// Reconciles each controller floor's reported status with the expected state and writes a
        /// FloorState record. A floor whose status is None is skipped. A floor that is neither
        /// enabled in the synchroniser nor overridden is written as Forced. A floor missing from
        /// TimedOrForced is skipped. Scheduled floors expect the synchroniser's allowed value with
        /// state Normal, and overridden floors expect the override value with state Timed. The
        /// stored value is always !isForced.
        /// </summary>
        private void SyncFloorStates(object state = null)
        {
            bool isScheduled;
            if (!isConnected)
                return;

            List<LiftFloor> floors = GetControllerFloors();
            Dictionary<LiftFloor, TimedForceStatus> statuses = liftAccessService.MapFloorStates(floors);
            // A null result from the service means there are no statuses for this cycle, so
            // nothing is written and no session is opened.
            if (statuses == null)
                return;

            try
            {
                using (ISession session = context.GetSession())
                {
                    foreach (LiftFloor floor in statuses.Keys)
                    {
                        if (statuses[floor] == TimedForceStatus.None)
                            continue;

                        // Only the Forced status (also named Disabled) counts as forced; Timed
                        // (also named Enabled) does not.
                        bool isForced = statuses[floor] == TimedForceStatus.Forced;
                        // Floors the synchroniser does not manage and that have no override are
                        // recorded as Forced at once, without the TimedOrForced lookup below.
                        if (!liftAccessSynchroniser.IsFloorEnabled(floor) && !floorTimedStates.ContainsKey(floor))
                        {
                            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(120790), floor.Name, ResourceStrings.FromMilliseconds(120803)));
                            LiftFloorRepository.SetFloorState(session, floor, !isForced, FloorState.FloorForcedState.Forced);
                            continue;
                        }

                        // A floor with no TimedOrForced entry has never had a pattern or override
                        // pushed by this service, so no expected state exists and it is left
                        // alone.
                        if (!TimedOrForced.TryGetValue(floor, out isScheduled))
                        {
                            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(120987));
                            continue;
                        }

                        bool expected = true;
                        FloorState.FloorForcedState forcedState = FloorState.FloorForcedState.Forced;
                        // For an override (false), the expected value is the one
                        // ApplyFloorOverride recorded; without a recorded override the floor is
                        // skipped.
                        if (!isScheduled)
                        {
                            if (!floorTimedStates.ContainsKey(floor))
                            {
                                Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(121135), floor.Name, ResourceStrings.FromMilliseconds(121168)));
                                continue;
                            }
                            expected = floorTimedStates[floor].Item1;
                            forcedState = FloorState.FloorForcedState.Timed;
                        }
                        else if (liftAccessSynchroniser.IsFloorEnabled(floor))
                        {
                            expected = liftAccessSynchroniser.IsFloorAllowed(floor);
                            forcedState = FloorState.FloorForcedState.Normal;
                        }
                        else
                        {
                            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(121135), floor.Name, ResourceStrings.FromMilliseconds(121287)));
                            continue;
                        }

                        // When expected and isForced differ, the written state becomes Forced
                        // instead of Normal or Timed.
                        if (expected != isForced)
                        {
                            if (!isScheduled)
                            {
                                TimeSpan elapsed = DateTime.Now - floorTimedStates[floor].Item2;
                                int seconds = (int)elapsed.TotalSeconds;
                                // A grace period after an override: the floor is skipped entirely,
                                // with no write, until at least 3 whole seconds have passed. For
                                // example, an override set at 10:00:00 and checked at 10:00:02
                                // gives 2 and is skipped, while at 10:00:04 it gives 4 and is
                                // written as Forced.
                                if (seconds < 3)
                                    continue;

                                forcedState = FloorState.FloorForcedState.Forced;
                                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(121404), new object[]
                                {
                                    floor,
                                    isForced ? ResourceStrings.FromMilliseconds(121627) : ResourceStrings.FromMilliseconds(121614),
                                    expected ? ResourceStrings.FromMilliseconds(121627) : ResourceStrings.FromMilliseconds(121614),
                                    seconds
                                }));
                            }
                            else
                            {
                                forcedState = FloorState.FloorForcedState.Forced;
                                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(121636), floor,
                                    isForced ? ResourceStrings.FromMilliseconds(121627) : ResourceStrings.FromMilliseconds(121614),
                                    expected ? ResourceStrings.FromMilliseconds(121627) : ResourceStrings.FromMilliseconds(121614)));
                            }
                        }

                        LiftFloorRepository.SetFloorState(session, floor, !isForced, forcedState);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(121770));
            }
        }

        /// <summary>
        /// Uses HasAccessRules as the health check, and an exception counts as a failed poll. On
        /// success it resets the failure count and, when coming back from disconnected, performs
        /// the reconnect work. On failure it raises Warning until the limit is exceeded, then marks
        /// the service offline once.
        /// </summary>
        private void PollConnection(object state = null)
        {
            bool hasAccess = false;
            DateTime now;
            try
            {
                hasAccess = liftAccessService.HasAccessRules();
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(121837));
                hasAccess = false;
            }

            now = DateTime.Now;
            if (hasAccess)
            {
                if (consecutiveFailures > 0)
                    Log.Write(LogLevel.Information, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(121922), consecutiveFailures));

                consecutiveFailures = 0;
                if (!isConnected)
                {
                    isConnected = true;
                    connectionLostReported = false;
                    // On every reconnect the exporter is scheduled and re-registered, which pairs
                    // with the Unregister call on the first failed poll.
                    cardCodeExporter.ScheduleSync();
                    cardCodeExporter.Register();
                    // Removing the handler before adding it keeps exactly one subscription, even
                    // if a handler is already attached.
                    context.MessagingServices.MessageReceived -= OnMessageReceived;
                    context.MessagingServices.MessageReceived += OnMessageReceived;
                    Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(122033));

                    // The gap measures how long polling was down. For example, with
                    // MaxHibernationDuration 300, a last good poll at 10:00:00 and reconnect at
                    // 10:03:00 gives 180 s and restores overrides, while reconnect at 10:06:00
                    // gives 360 s and clears them. No previous poll counts as an unlimited gap.
                    TimeSpan gap = lastPollTime == DateTime.MinValue ? TimeSpan.MaxValue : now - lastPollTime;
                    lastPollTime = now;
                    if (gap == TimeSpan.MaxValue || gap.TotalSeconds > ServiceSettings.MaxHibernationDuration)
                    {
                        Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(122102));
                        // After a long gap all override and schedule knowledge is dropped before
                        // patterns are pushed, so ReportConnection(false) rebuilds TimedOrForced
                        // only for floors that still map to a time period.
                        floorTimedStates.Clear();
                        liftAccessSynchroniser.ClearFloorStates();
                        TimedOrForced.Clear();
                        DeleteFloorStates();
                        ReportConnection(false);
                    }
                    else
                    {
                        Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(122215));
                        // After a short gap stored floor records are still deleted, but
                        // ReportConnection(true) re-sends any remembered overrides instead of the
                        // scheduled pattern.
                        DeleteFloorStates();
                        ReportConnection(true);
                    }
                    // Both sync timers start only after the floor state has been rebuilt, so their
                    // first run sees the updated dictionaries.
                    liftAccessSynchroniser.RestartTimer();
                    StartFloorSyncTimer();
                }

                // Updated on every successful poll, not only on reconnect, so the gap check above
                // always measures from the last good poll.
                lastPollTime = now;
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, GetRunningState(), StatusText), true);
                RaiseNotification(new ServiceDataEventArgs(settings.ID, SerializeHelper.SerializeItem<SchindlerServiceData>(_schindlerStatusData)));
                return;
            }

            consecutiveFailures++;
            Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(122363), consecutiveFailures, MaxPollFailures));

            // A negative MaxPollFailures would turn the limit off. With 3, counts 1 to 3 stay
            // below the limit and count 4 exceeds it.
            bool limitReached = MaxPollFailures >= 0 ? consecutiveFailures > MaxPollFailures : false;

            // Card export is unregistered on the first failure, while the service still reports
            // connected for the next polls.
            if (consecutiveFailures == 1)
                cardCodeExporter.Unregister();

            if (!limitReached)
            {
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Warning, string.Format(ResourceStrings.FromMilliseconds(122462), consecutiveFailures, MaxPollFailures)), true);
                return;
            }

            // Runs only once per outage because isConnected is cleared here. Later failures skip
            // this branch and reach the check below with connectionLostReported already true.
            if (isConnected)
            {
                isConnected = false;
                connectionLostReported = true;
                DeleteFloorStates();
                AddReviewEntry(ReviewBase.Levels.Warning, ReviewBase.Transitions.SchindlerServiceOffline, string.Format(ResourceStrings.FromMilliseconds(122561), new object[] { consecutiveFailures, MaxPollFailures }));
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, GetRunningState(), StatusText), true);
                RaiseNotification(new ServiceDataEventArgs(settings.ID, SerializeHelper.SerializeItem<SchindlerServiceData>(_schindlerStatusData)));
                Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(122705), MaxPollFailures));
                StopFloorSyncTimer();
                liftAccessSynchroniser?.StopTimer();
                return;
            }

            // Covers the case where the limit is hit without ever having connected: floor records
            // are deleted and a warning is logged only once.
            if (!connectionLostReported)
            {
                connectionLostReported = true;
                Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(122857));
                DeleteFloorStates();
            }
        }

        /// <summary>
        /// Applies floor states for every permission group the repository returns for this service,
        /// sharing one session across all groups. The restoreState flag is passed through
        /// unchanged.
        /// </summary>
        public void ReportConnection(bool restoreState)
        {
            Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(
                ResourceStrings.FromMilliseconds(122970),
                restoreState ? ResourceStrings.FromMilliseconds(123086) : ResourceStrings.FromMilliseconds(123077),
                ResourceStrings.FromMilliseconds(123097),
                restoreState ? ResourceStrings.FromMilliseconds(123203) : ResourceStrings.FromMilliseconds(123128)));

            using (ISession session = context.GetSession())
            {
                foreach (PermissionGroup group in LiftFloorRepository.GetPermissionGroups(session, this))
                {
                    ApplyGroupFloorStates(group, session, restoreState);
                }
            }
        }

        /// <summary>
        /// For one group, it makes sure a controller record exists, loads the group's floors,
        /// follows the group's time-period link and builds one pattern patch. Each mapped floor
        /// then receives either its remembered override (when restoring) or the period pattern,
        /// which marks it as scheduled. A missing link field id, link or period returns without
        /// touching any floor.
        /// </summary>
        public void ApplyGroupFloorStates(PermissionGroup group, ISession session, bool restoreState)
        {
            int linkFieldId;
            if (!CustomFieldSeeder.FieldIds.TryGetValue(ResourceStrings.FromMilliseconds(123262), out linkFieldId))
            {
                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(123311));
                return;
            }

            SchindlerServiceData data = _schindlerStatusData;
            bool created;
            // When the repository reports it created the controller, the new ID is saved into the
            // service data and published so later calls find it. The same pattern appears in every
            // method that needs the controller.
            SchindlerController controller = LiftFloorRepository.GetOrCreateController(session, MachineSettings.MachineId, data?.SchindlerControllerId, out created);
            if (created && controller != null)
            {
                _schindlerStatusData.SchindlerControllerId = controller.ID;
                PublishStatus();
            }

            Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(123477), group.Name));

            List<LiftFloor> floors = LiftFloorRepository.GetGroupFloors(group, session, controller);

            // Floors are loaded before this check, but if the group has no time-period link no
            // floor of the group is updated.
            EntityLinkCustomFieldValue link = group.CustomFieldValues?.OfType<EntityLinkCustomFieldValue>().FirstOrDefault(value => value.FieldDefinitionID == linkFieldId);
            if (link == null)
            {
                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(123653), group.Name, ResourceStrings.FromMilliseconds(123686)));
                return;
            }

            TimePeriod period = session.GetObject<TimePeriod>(link.Value);
            if (period == null)
            {
                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(123653), group.Name, ResourceStrings.FromMilliseconds(123791)));
                return;
            }

            var pair = new KeyValuePair<long, long>(period.ID, group.ID);
            if (!processedFloorPairs.Contains(pair))
            {
                processedFloorPairs.Add(pair);
                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(123939), period.ID, group.ID));
            }

            // The patch is built once per group and reused for every floor in it.
            TimePatternPatch patch = SchindlerLiftClient.BuildTimePatternPatch(period);

            foreach (LiftFloor floor in floors)
            {
                if (floor?.ID != controller?.ID)
                {
                    Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(120790), floor.Name, ResourceStrings.FromMilliseconds(124060)));
                    continue;
                }

                // Floors without usable floor text have no remote identifier and are skipped.
                string floorText = GetLiftFloorText(floor);
                if (string.IsNullOrEmpty(floorText))
                {
                    Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(floor.Name, ResourceStrings.FromMilliseconds(124173)));
                    continue;
                }

                if (restoreState)
                {
                    bool isScheduled;
                    Tuple<bool, DateTime> timedState;
                    // Restoring applies only to floors last overridden (false) and still holding a
                    // recorded value. For example, a floor unlocked before a short outage gets an
                    // enabled=true patch again and stays marked as overridden. All other floors
                    // fall through to the period pattern.
                    if (TimedOrForced.TryGetValue(floor, out isScheduled) && !isScheduled)
                    {
                        if (floorTimedStates.TryGetValue(floor, out timedState))
                        {
                            bool enabled = timedState.Item1;
                            DateTime since = timedState.Item2;
                            TimePatternPatch enabledPatch = SchindlerLiftClient.BuildTimePatternEnabledPatch(enabled);
                            Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(124300), floor.Name,
                                enabled ? ResourceStrings.FromMilliseconds(121627) : ResourceStrings.FromMilliseconds(121614), since));
                            liftAccessService.UpdateTimePattern(floorText, enabledPatch);
                            continue;
                        }
                    }
                }

                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(new string[]
                {
                    ResourceStrings.FromMilliseconds(124375),
                    floor.Name,
                    ResourceStrings.FromMilliseconds(124438),
                    period.Name,
                    ResourceStrings.FromMilliseconds(124473),
                    group.Name,
                    ResourceStrings.FromMilliseconds(13032)
                }));
                liftAccessService.UpdateTimePattern(floorText, patch);
                // Marks the floor as following its schedule, so SyncFloorStates will expect the
                // synchroniser's allowed value for it.
                TimedOrForced[floor] = true;
            }
        }

        /// <summary>
        /// Checks each message against all three types and hands every match to a background
        /// action, so the messaging callback returns without waiting for remote calls. Data-change
        /// messages are used only for LiftFloor entities.
        /// </summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            ReviewInsertedMessage reviewMessage = e.Message as ReviewInsertedMessage;
            if (reviewMessage != null)
                ThreadHelper.FireAndForget(new System.Action(() => ProcessReviewInserted(reviewMessage)));

            DataChangedMessage dataMessage = e.Message as DataChangedMessage;
            if (dataMessage != null)
            {
                if (dataMessage.EntityType == typeof(LiftFloor))
                    ThreadHelper.FireAndForget(new System.Action(() => ProcessDataChanged(dataMessage)));
            }

            InvokeActionMessage actionMessage = e.Message as InvokeActionMessage;
            if (actionMessage != null)
                ThreadHelper.FireAndForget(new System.Action(() => ProcessInvokeAction(actionMessage)));
        }

        /// <summary>
        /// Loads reviews whose time falls inside the message's window, with both bounds inclusive.
        /// It keeps granted lift reviews, parses a number from the review text, maps it to floor
        /// text, requires the user's lift-access field to be true, and asks the remote service
        /// whether the user's formatted card can use that floor. The answer is only logged. Any
        /// exception stops the remaining reviews and is logged.
        /// </summary>
        private void ProcessReviewInserted(ReviewInsertedMessage message)
        {
            try
            {
                if (!isConnected)
                {
                    Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(124538));
                    return;
                }

                using (ISession session = context.GetSession())
                {
                    List<Review> reviews = session.CreateQuery<Review>().Where(FilterExpression.And(new FilterExpression[]
                    {
                        Filter.GreaterOrEqual(ResourceStrings.FromMilliseconds(33258), message.OldestReviewTime),
                        Filter.LessOrEqual(ResourceStrings.FromMilliseconds(33258), message.NewestReviewTime)
                    })).ToList();

                    foreach (Review review in reviews)
                    {
                        if (review == null)
                            continue;
                        if (!review.Transition.Equals(ReviewBase.Transitions.AccessGranted))
                            continue;
                        if (!review.Type.Equals(ReviewBase.ReviewTypes.Lift))
                            continue;

                        int controllerNumber;
                        if (!LiftFloorRepository.TryParseFloorNumber(review.Text, out controllerNumber))
                        {
                            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(124680));
                            continue;
                        }

                        Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(
                            string.Format(ResourceStrings.FromMilliseconds(124743), review.Transition, review.ID),
                            string.Format(ResourceStrings.FromMilliseconds(124814), review.Entity_3?.ID, review.User?.Name),
                            string.Format(ResourceStrings.FromMilliseconds(124863), review.Card?.CardNumber, controllerNumber)));

                        // The key pairs the review's Entity_3_ID with the parsed number, matching
                        // how floorReviewMap was built.
                        var key = new FloorReviewKey(review.Entity_3_ID, controllerNumber);
                        string floorText;
                        if (!floorReviewMap.TryGetValue(key, out floorText))
                        {
                            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(124918), review.Entity_3_ID));
                            continue;
                        }

                        User user = session.GetObject<User>(review.Entity_1_ID);
                        if (user == null)
                        {
                            Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(125041), review.Entity_1_ID));
                            continue;
                        }

                        bool? liftAccessEnabled = (bool?)user.CustomFieldAccessor.GetValue(ResourceStrings.FromMilliseconds(125114));
                        // A missing field value becomes null and then counts as false, so such
                        // users are skipped.
                        if (!liftAccessEnabled.GetValueOrDefault())
                        {
                            Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(125151));
                            continue;
                        }

                        Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(125216), user.Name, ResourceStrings.FromMilliseconds(125295), floorText));
                        // The card ID is built from the settings and the user ID with the same
                        // helper the card exporter uses, so it matches the exported card codes.
                        string cardId = CardCodeExporter.FormatPortCardId(ServiceSettings, user.ID);
                        bool allowed = liftAccessService.CanUserAccess(user, floorText, cardId);
                        Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(125326), user.Name, ResourceStrings.FromMilliseconds(13032),
                            allowed ? ResourceStrings.FromMilliseconds(125392) : ResourceStrings.FromMilliseconds(125379)));
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(125411));
            }
        }

        /// <summary>
        /// Delete messages make every listed floor forgotten in all in-memory state, and the
        /// repository is notified once after the loop. Update messages go to RefreshFloors. Other
        /// change types are ignored.
        /// </summary>
        private void ProcessDataChanged(DataChangedMessage message)
        {
            try
            {
                if (message.ChangeType == IXLAVO.ORM.ChangeType.Delete)
                {
                    foreach (object id in message.Identities)
                    {
                        // A floor carrying only the ID is used as a lookup key for the
                        // comparer-keyed dictionaries and the synchroniser probe. Each identity
                        // must be a boxed long, otherwise the cast throws into the catch below.
                        LiftFloor floor = new LiftFloor { ID = (long)id };
                        TimedOrForced.Remove(floor);
                        liftAccessSynchroniser.ProbeFloor(floor);
                        floorTimedStates.Remove(floor);
                    }
                    LiftFloorRepository.NotifyFloorsChanged(ServiceHost);
                }
                else if (message.ChangeType == IXLAVO.ORM.ChangeType.Update)
                {
                    RefreshFloors(message.Identities);
                }
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(125488));
            }
        }

        /// <summary>
        /// Reloads the updated floors and keeps only those on this service's controller. A floor
        /// whose floor text is now empty, or equal to the fixed resource string ignoring case, has
        /// its FloorState deleted and is forgotten in all in-memory state. Floors that still have
        /// text are left unchanged.
        /// </summary>
        private void RefreshFloors(IEnumerable<object> ids)
        {
            using (ISession session = context.GetSession())
            {
                List<long> floorIds = ids.Cast<long>().ToList();
                List<LiftFloor> floors = session.CreateLinqQuery<LiftFloor>().Where(liftFloor => floorIds.Contains(liftFloor.ID)).ToList();

                foreach (LiftFloor floor in floors)
                {
                    if (floor.Controller?.ID != _schindlerStatusData?.SchindlerControllerId)
                    {
                        Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(120790), floor.Name, ResourceStrings.FromMilliseconds(125558)));
                        continue;
                    }

                    string floorText = (string)floor.CustomFieldAccessor.GetValue(ResourceStrings.FromMilliseconds(118051));
                    // This comparison ignores case, while GetLiftFloorText compares
                    // case-sensitively.
                    if (string.IsNullOrEmpty(floorText) || string.Equals(floorText, ResourceStrings.FromMilliseconds(118102), StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            FloorState floorState = floor.State as FloorState;
                            if (floorState != null)
                                session.Delete(floorState);

                            TimedOrForced.Remove(floor);
                            liftAccessSynchroniser.ProbeFloor(floor);
                            floorTimedStates.Remove(floor);
                        }
                        catch (Exception e)
                        {
                            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), e, string.Concat(ResourceStrings.FromMilliseconds(125647), floor.Name));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-reads the action with a fresh session. An entity action on a general variable is
        /// handled and returns first, and only after that are floor/lift actions considered. Other
        /// actions are ignored.
        /// </summary>
        private void ProcessInvokeAction(InvokeActionMessage message)
        {
            try
            {
                if (!isConnected)
                {
                    Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(124538));
                    return;
                }

                using (ISession session = context.GetSession())
                {
                    message.Refresh(session);
                    IXLAVO.Integriti.DbObjects.Action action = message.Action;

                    EntityAction entityAction = action as EntityAction;
                    if (entityAction != null)
                    {
                        GeneralVariable variable = entityAction.Entity as GeneralVariable;
                        if (variable != null)
                        {
                            HandleVariableAction(action, variable);
                            return;
                        }
                    }

                    FloorLiftActionBase floorAction = action as FloorLiftActionBase;
                    if (floorAction != null)
                        HandleFloorLiftAction(session, message, floorAction);
                }
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), e, ResourceStrings.FromMilliseconds(125714));
            }
        }

        /// <summary>
        /// Only SetVariable actions are handled. A variable the remote service reports as set
        /// produces an information log and a warning review entry, and any other outcome produces
        /// an error log.
        /// </summary>
        private void HandleVariableAction(IXLAVO.Integriti.DbObjects.Action action, GeneralVariable variable)
        {
            if (action.ActionType != ActionType.SetVariable)
                return;

            if (liftAccessService.IsVariableSet(variable))
            {
                Log.Write(LogLevel.Information, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(125787), variable.Name, ResourceStrings.FromMilliseconds(125834)));
                AddReviewEntry(ReviewBase.Levels.Warning, ReviewBase.Transitions.SchindlerLiftVariableSet, string.Format(ResourceStrings.FromMilliseconds(125853), new object[] { variable.Name }));
                return;
            }

            Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(125924), variable.Name, ResourceStrings.FromMilliseconds(125969)));
        }

        /// <summary>
        /// Combines the directly targeted floors (single floor or list) with the floors of the
        /// targeted cars (single car or list), drops nulls and removes duplicates by ID, keeping
        /// the first. For example, floors {1,2} and a car with floors {2,3} give targets 1, 2, 3.
        /// Floors on another controller are skipped, restore actions restore the schedule, and all
        /// other actions apply an override.
        /// </summary>
        private void HandleFloorLiftAction(ISession session, InvokeActionMessage message, FloorLiftActionBase floorAction)
        {
            ActionPredicate predicate = floorAction.GetActionToTake(message.EdgeType);

            List<LiftFloor> floors;
            Entity floorTarget = floorAction.FloorEntity;
            if (floorTarget is LiftFloor singleFloor)
                floors = new List<LiftFloor>(1) { singleFloor };
            else if (floorTarget is LiftFloorList floorList)
                floors = floorList.LiftFloors ?? new List<LiftFloor>();
            else
                floors = new List<LiftFloor>();

            List<LiftCar> cars;
            Entity carTarget = floorAction.LiftEntity;
            if (carTarget is LiftCar singleCar)
                cars = new List<LiftCar>(1) { singleCar };
            else if (carTarget is LiftCarList carList)
                cars = carList.LiftCars ?? new List<LiftCar>();
            else
                cars = new List<LiftCar>();

            // A null car, or a car whose LiftFloors is null, contributes no floors.
            IEnumerable<LiftFloor> carFloors = cars.SelectMany(car => (car != null ? car.LiftFloors : null) ?? Enumerable.Empty<LiftFloor>());
            List<LiftFloor> targets = floors.Concat(carFloors)
                .Where(floor => floor != null)
                .GroupBy(floor => floor.ID)
                .Select(group => group.First())
                .ToList();

            if (targets.Count == 0)
            {
                Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(
                    ResourceStrings.FromMilliseconds(126010),
                    floorAction.FloorEntity?.GetType().Name,
                    ResourceStrings.FromMilliseconds(126117),
                    floorAction.LiftEntity?.GetType().Name));
                return;
            }

            foreach (LiftFloor floor in targets)
            {
                if (floor.Controller?.ID != _schindlerStatusData?.SchindlerControllerId)
                {
                    Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(120790), floor?.Name, ResourceStrings.FromMilliseconds(125558)));
                }
                else if (floorAction is FloorLiftRestoreAction)
                {
                    RestoreFloor(session, floor, predicate);
                }
                else
                {
                    ApplyFloorOverride(floor, predicate);
                }
            }
        }

        /// <summary>
        /// Only the Lock predicate triggers a restore. If the floor still belongs to a group with a
        /// time period, the period pattern is re-sent, the floor is marked scheduled and its
        /// override is dropped. Otherwise the floor is removed from both dictionaries, so
        /// SyncFloorStates stops tracking it.
        /// </summary>
        private void RestoreFloor(ISession session, LiftFloor floor, ActionPredicate predicate)
        {
            if (predicate != ActionPredicate.Lock)
                return;

            SchindlerServiceData data = _schindlerStatusData;
            bool created;
            SchindlerController controller = LiftFloorRepository.GetOrCreateController(session, MachineSettings.MachineId, data?.SchindlerControllerId, out created);
            if (created && controller != null)
            {
                _schindlerStatusData.SchindlerControllerId = controller.ID;
                PublishStatus();
            }

            if (floor?.ID != controller?.ID)
            {
                Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(120790), floor.Name, ResourceStrings.FromMilliseconds(126144)));
                return;
            }

            string floorText = GetLiftFloorText(floor);
            if (string.IsNullOrEmpty(floorText))
            {
                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(floor.Name, ResourceStrings.FromMilliseconds(126213)));
                return;
            }

            TimePeriod period;
            // The floor-to-period map is rebuilt from every permission group on each call.
            if (GetFloorTimePeriods().TryGetValue(floor, out period))
            {
                TimePatternPatch patch = SchindlerLiftClient.BuildTimePatternPatch(period);
                liftAccessService.UpdateTimePattern(floorText, patch);
                TimedOrForced[floor] = true;
                floorTimedStates.Remove(floor);
                return;
            }

            TimedOrForced.Remove(floor);
            floorTimedStates.Remove(floor);
            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(120790), floor.Name, ResourceStrings.FromMilliseconds(126286)));
        }

        /// <summary>
        /// Only Lock and Unlock are handled: Unlock sends enabled=true and Lock sends
        /// enabled=false. The override value and its time are recorded before the remote update,
        /// and TimedOrForced is set to false afterwards. The recorded time starts the 3-second
        /// grace period in SyncFloorStates.
        /// </summary>
        private void ApplyFloorOverride(LiftFloor floor, ActionPredicate predicate)
        {
            if (predicate != ActionPredicate.Unlock && predicate != ActionPredicate.Lock)
                return;

            string floorText = GetLiftFloorText(floor);
            if (string.IsNullOrEmpty(floorText))
            {
                Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(120790), floor.Name, ResourceStrings.FromMilliseconds(126347)));
                return;
            }

            bool enabled = predicate == ActionPredicate.Unlock;
            TimePatternPatch patch = SchindlerLiftClient.BuildTimePatternEnabledPatch(enabled);
            floorTimedStates[floor] = Tuple.Create(enabled, DateTime.Now);
            liftAccessService.UpdateTimePattern(floorText, patch);
            TimedOrForced[floor] = false;
            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(120790), floor.Name, ResourceStrings.FromMilliseconds(126416),
                predicate == ActionPredicate.Lock ? ResourceStrings.FromMilliseconds(126452) : ResourceStrings.FromMilliseconds(126433)));
        }

        /// <summary>
        /// Raises state and data notifications only when the port state actually changes to On, so
        /// repeated calls do nothing.
        /// </summary>
        internal void MarkAsConnected()
        {
            if (portState == Level2.On)
                return;

            portState = Level2.On;
            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, GetRunningState(), StatusText), true);
            RaiseNotification(new ServiceDataEventArgs(settings.ID, SerializeHelper.SerializeItem<SchindlerServiceData>(_schindlerStatusData)));
        }

        /// <summary>
        /// Sets the port state to Maximum, which makes GetRunningState return Error and StatusText
        /// add the port suffix. It then records a warning review with the client's error counts and
        /// raises both notifications.
        /// </summary>
        private void OnPortDisconnected(object sender, EventArgs e)
        {
            SchindlerPortClient client = sender as SchindlerPortClient;
            if (sender == null)
                return;

            portState = Level2.Maximum;
            AddReviewEntry(ReviewBase.Levels.Warning, ReviewBase.Transitions.SchindlerPortDisconnected, string.Format(ResourceStrings.FromMilliseconds(126467), new object[] { client.LoggerErrorCount, client.MaxConsecutiveErrors }));
            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, GetRunningState(), StatusText), true);
            RaiseNotification(new ServiceDataEventArgs(settings.ID, SerializeHelper.SerializeItem<SchindlerServiceData>(_schindlerStatusData)));
        }

        /// <summary>
        /// Sends the current service data serialized, so clients see a newly stored controller ID.
        /// </summary>
        internal void PublishStatus()
        {
            RaiseNotification(new ServiceDataEventArgs(settings.ID, SerializeHelper.SerializeItem<SchindlerServiceData>(_schindlerStatusData)));
        }

        /// <summary>
        /// Forwards to the base RecordTransition with the arguments in a different order.
        /// </summary>
        internal void AddReviewEntry(ReviewBase.Levels level, ReviewBase.Transitions transition, string message)
        {
            RecordTransition(message, transition, level);
        }

        /// <summary>
        /// Deletes the stored FloorState of each controller floor. A failure on one floor is logged
        /// at trace level and the loop continues with the next.
        /// </summary>
        private void DeleteFloorStates()
        {
            using (ISession session = context.GetSession())
            {
                foreach (LiftFloor floor in GetControllerFloors())
                {
                    try
                    {
                        FloorState floorState = floor.State as FloorState;
                        if (floorState != null)
                            session.Delete(floorState);
                    }
                    catch (Exception e)
                    {
                        Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), e, string.Concat(ResourceStrings.FromMilliseconds(126601), floor.Name, ResourceStrings.FromMilliseconds(126676)));
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure a controller record exists, then loads every LiftFloor row into memory with
        /// ToList before filtering, so the filter runs on the client side.
        /// </summary>
        private List<LiftFloor> GetControllerFloors()
        {
            using (ISession session = context.GetSession())
            {
                SchindlerServiceData data = _schindlerStatusData;
                bool created;
                SchindlerController controller = LiftFloorRepository.GetOrCreateController(session, MachineSettings.MachineId, data?.SchindlerControllerId, out created);
                if (created && controller != null)
                {
                    _schindlerStatusData.SchindlerControllerId = controller.ID;
                    PublishStatus();
                }

                return session.CreateQuery<LiftFloor>().ToList().Where(floor => floor.ID == controller.ID).ToList();
            }
        }

        /// <summary>
        /// Maps each floor with usable floor text to the time period linked from its permission
        /// group. Groups without a linked period are skipped. When a floor appears in several
        /// groups, the group processed last wins because of the indexer assignment.
        /// </summary>
        private Dictionary<LiftFloor, TimePeriod> GetFloorTimePeriods()
        {
            using (ISession session = context.GetSession())
            {
                var result = new Dictionary<LiftFloor, TimePeriod>(new LiftFloorComparer());

                SchindlerServiceData data = _schindlerStatusData;
                bool created;
                SchindlerController controller = LiftFloorRepository.GetOrCreateController(session, MachineSettings.MachineId, data?.SchindlerControllerId, out created);
                if (created && controller != null)
                {
                    _schindlerStatusData.SchindlerControllerId = controller.ID;
                    PublishStatus();
                }

                foreach (PermissionGroup group in LiftFloorRepository.GetPermissionGroups(session, this))
                {
                    List<LiftFloor> floors = LiftFloorRepository.GetGroupFloors(group, session, controller);

                    int linkFieldId;
                    CustomFieldSeeder.FieldIds.TryGetValue(ResourceStrings.FromMilliseconds(123262), out linkFieldId);

                    EntityLinkCustomFieldValue link = group.CustomFieldValues?.OfType<EntityLinkCustomFieldValue>().FirstOrDefault(value => value.FieldDefinitionID == linkFieldId);
                    TimePeriod period = link == null ? null : session.GetObject<TimePeriod>(link.Value);
                    if (period == null)
                    {
                        Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(123653), group.Name, ResourceStrings.FromMilliseconds(126679)));
                        continue;
                    }

                    foreach (LiftFloor floor in floors)
                    {
                        if (floor?.ID != controller?.ID)
                        {
                            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Concat(ResourceStrings.FromMilliseconds(120790), floor.Name, ResourceStrings.FromMilliseconds(126889)));
                        }
                        else if (string.IsNullOrEmpty(GetLiftFloorText(floor)))
                        {
                            Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), string.Concat(floor.Name, ResourceStrings.FromMilliseconds(127079)));
                        }
                        else
                        {
                            result[floor] = period;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Key type for floorReviewMap; equality compares both the floor ID and the number parsed
        /// from the review text.
        /// </summary>
        public readonly struct FloorReviewKey : IEquatable<FloorReviewKey>
        {
            public readonly long FloorId;
            public readonly int ControllerId;

            public FloorReviewKey(long floorId, int controllerId)
            {
                FloorId = floorId;
                ControllerId = controllerId;
            }

            public bool Equals(FloorReviewKey other)
            {
                return FloorId == other.FloorId && ControllerId == other.ControllerId;
            }
        }

        /// <summary>
        /// Enabled and Disabled are aliases with the same values as Timed and Forced, so a status
        /// reported as Disabled is handled exactly like Forced. SyncFloorStates skips None and
        /// treats only Forced as forced.
        /// </summary>
        public enum TimedForceStatus : int
        {
            Forced = 0,
            Timed = 1,
            None = 2,
            Enabled = Timed,
            Disabled = Forced,
        }
    }
}
