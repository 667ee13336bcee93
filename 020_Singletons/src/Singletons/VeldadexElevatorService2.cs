/*
 * Runs a communication service that ties an access-control server to elevator controllers, with
 * one registered instance per daemon name. Start builds the shared status data, API client, user
 * sync and access-log watcher, and TryStart then resets, validates and starts whichever parts the
 * settings enable. CheckVeldadexSiteActive folds the two parts' states into one service state, and
 * every change to the status data is published by serializing it into a notification. Incoming bus
 * messages are relayed as virtual-card events, and access-log entries keep a table of open
 * sessions.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
    /// <summary>
    /// The Veldadex Integration is a background service that manages the communication between the Integriti system and
    /// the elevator's controllers.
    /// </summary>
    public partial class VeldadexElevatorService2 : CommunicationServiceBase
    {
        #region Private static props

        /// <summary>
        /// Registry of live instances keyed by daemon name, filled by TryStart and read by
        /// GetByKey; it is static, so every instance shares it.
        /// </summary>
        static readonly ConcurrentDictionary<string, VeldadexElevatorService2> _serviceInstances;

        /// <summary>
        /// Shared Newtonsoft.Json settings that leave out properties whose value is null.
        /// </summary>
        public static readonly Newtonsoft.Json.JsonSerializerSettings JsonSettings;

        #endregion

        #region Private Props

        private IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData _veldadexServiceState;

        private AccessLogWatcher _accessLogWatcher;

        /// <summary>
        /// Casts the base settings on each read, so it throws InvalidCastException if the service
        /// was started with settings of another type.
        /// </summary>
        internal IXLAVO.Integriti.Common.Communication.Veldadex1KElevatorIntegrationServiceSettings ServiceSettings { get => (IXLAVO.Integriti.Common.Communication.Veldadex1KElevatorIntegrationServiceSettings)this.settings; }
        internal DatabaseManager OrmSession => this.context;

        public IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData VeldadexServiceStatusData
        {
            get { return this._veldadexServiceState; }
            set { this._veldadexServiceState = value; }
        }

        internal AccessProfileSync UserSync { get; private set; }

        internal Veldadex1KClient VeldadexApi { get; private set; }

        public ConcurrentDictionary<string, LiftFloor> LiftFloorMap { get; set; } = new ConcurrentDictionary<string, LiftFloor>();

        public ConcurrentDictionary<int, IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Action> ActionsMap { get; set; } = new ConcurrentDictionary<int, IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Action>();

        public ConcurrentDictionary<long, int> LiftCarToDeckMap { get; set; } = new ConcurrentDictionary<long, int>();

        public ConcurrentDictionary<long, int> LiftCarToCOPMap { get; set; } = new ConcurrentDictionary<long, int>();

        public ConcurrentDictionary<long, int> LiftCarToDOPMap { get; set; } = new ConcurrentDictionary<long, int>();

        /// <summary>
        /// Open access sessions keyed by session ID, filled and emptied by HandleLogEntry.
        /// </summary>
        public ConcurrentDictionary<int, SessionOpenLogEntry> SessionIdToLogEntry { get; set; } = new ConcurrentDictionary<int, SessionOpenLogEntry>();

        public ConcurrentDictionary<long, int> LiftFloorIdToAreaId { get; set; } = new ConcurrentDictionary<long, int>();

        public event EventHandler<VirtualCardBadgeMessageEventArgs> VirtualCardBadgeReceived;

        public RunningStates RunningState { get; private set; } = RunningStates.Stopped;

        public string RunningStateInfo { get; private set; }

        internal ControllerBase ParentController { get; set; }

        #endregion Private Props

        /// <summary>
        /// Static constructor
        /// </summary>
        static VeldadexElevatorService2()
        {
            // The comparer makes lookups ignore case, so GetByKey("LOBBY") finds an instance
            // registered as "lobby".
            _serviceInstances = new ConcurrentDictionary<string, VeldadexElevatorService2>(StringComparer.OrdinalIgnoreCase);
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            settings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
            JsonSettings = settings;
        }

        /// <summary>
        /// Gets the service instance by its daemon name.
        /// If the instance does not exist, then an exception is thrown.
        /// </summary>
        /// <param name="daemonName">The daemon name</param>
        /// <returns>The service instance of type <see cref="VeldadexElevatorService2"/></returns>
        /// <exception cref="InvalidOperationException"></exception>
        public static VeldadexElevatorService2 GetByKey(string daemonName)
        {
            // The name must match a key added by TryStart; a service that has never started cannot
            // be found.
            if (_serviceInstances.TryGetValue(daemonName, out var service)) return service;
            throw new InvalidOperationException($"No {nameof(VeldadexElevatorService2)} instance found by passed daemon name '{daemonName}'");
        }

        public override void Reset()
        {
            // A zero state means nothing was started, so there is nothing to stop or report.
            if (this.currentState2 == 0) return;
            // Unsubscribing here means the subscription in TryStart, which runs after this Reset,
            // never stacks a second handler.
            this.context.MessagingServices.MessageReceived -= this.SessionProvider_MessageReceived;
            try
            {
                // Either part may be null when Start returned early; a failure while stopping is
                // only logged, so the service is still marked Off and Stopped below.
                this.UserSync?.Stop();
                _accessLogWatcher?.Stop();
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Warn, e, ResourceStrings.FromMilliseconds(183734) + this.ServiceSettings.Name);
            }

            this.currentState2 = Level2.Off;
            this.VeldadexServiceStatusData.IsStopped = true;
            this.ChangeStateAndTransition(RunningStates.Stopped);
            // The notification carries the serialized status data so listeners see the stopped
            // flag.
            this.RaiseNotification(new ServiceDataEventArgs(this.settings.ID, SerializeHelper.SerializeItem(this.VeldadexServiceStatusData)));
        }

        private void ChangeStateAndTransition(RunningStates newState, string runningStateInfo = null)
        {
            // Raises the event only; the RunningState property is set by CheckVeldadexSiteActive,
            // not here.
            this.RaiseStateChanged(new ServiceStateEventArgs(this.settings.ID, newState, runningStateInfo), true);
        }

        internal void RefreshState()
        {
            this.CheckVeldadexSiteActive();
        }

        internal void RefreshStateAfterSettingsChange()
        {
            this.CheckVeldadexSiteActive();
        }

        /// <summary>
        /// Maps the two enabled parts to one state: with neither enabled it is Stopped, with one
        /// enabled it copies that part's state, and with both enabled it is Running when both run,
        /// Warning when one runs and Error when neither does. The info text joins each part's state
        /// with its own info.
        /// </summary>
        private void CheckVeldadexSiteActive()
        {
            var oldRunningState = this.RunningState;
            var oldStateInfo = this.RunningStateInfo;
            if (!this.ServiceSettings.ReviewLogger_Enabled && !this.ServiceSettings.UserSync_Enabled)
            {
                this.RunningState = RunningStates.Stopped;
                this.RunningStateInfo = ResourceStrings.FromMilliseconds(183833);
            }
            else if (!this.ServiceSettings.ReviewLogger_Enabled)
            {
                // Only user sync is enabled here, so the service state mirrors it.
                this.RunningState = this.UserSync.RunningState;
                this.RunningStateInfo = string.Format(ResourceStrings.FromMilliseconds(183892), this.UserSync.RunningState).JoinWith(ResourceStrings.FromMilliseconds(158974), this.UserSync.RunningStateInfo)
                    + ResourceStrings.FromMilliseconds(183917);
            }
            else if (!this.ServiceSettings.UserSync_Enabled)
            {
                // Only the log watcher is enabled here, so the service state mirrors it.
                this.RunningState = _accessLogWatcher.RunningState;
                this.RunningStateInfo = string.Format(ResourceStrings.FromMilliseconds(183966), _accessLogWatcher.RunningState).JoinWith(ResourceStrings.FromMilliseconds(158974), _accessLogWatcher.RunningStateInfo);
            }
            else
            {
                var userSyncRunning = this.UserSync.RunningState == RunningStates.Running;
                var watcherRunning = _accessLogWatcher.RunningState == RunningStates.Running;
                if (userSyncRunning && watcherRunning)
                {
                    this.RunningState = RunningStates.Running;
                }
                else if (userSyncRunning || watcherRunning)
                {
                    this.RunningState = RunningStates.Warning;
                }
                else
                {
                    this.RunningState = RunningStates.Error;
                }

                this.RunningStateInfo = string.Format(ResourceStrings.FromMilliseconds(183892), this.UserSync.RunningState).JoinWith(ResourceStrings.FromMilliseconds(158974), this.UserSync.RunningStateInfo)
                    + string.Format(ResourceStrings.FromMilliseconds(184041), _accessLogWatcher.RunningState).JoinWith(ResourceStrings.FromMilliseconds(158974), _accessLogWatcher.RunningStateInfo);
            }

            // Raises a change only when the state or its text differs from before, so repeated
            // refreshes stay quiet.
            if (oldRunningState != this.RunningState || oldStateInfo != this.RunningStateInfo) this.ChangeStateAndTransition(this.RunningState, this.RunningStateInfo);
        }

        protected override bool TryStart()
        {
            // TryAdd keeps the existing entry when the name is already registered.
            _serviceInstances.TryAdd(this.ServiceSettings.Name, this);
            try
            {
                // Clears any earlier run first, which also removes the old message subscription
                // before it is added again below.
                this.Reset();
                this.currentState2 = Level2.On;

                if (!this.ServiceSettings.IgnoreCertificateValidation)
                {
                    // A failure here is caught below, so with validation on, a bad certificate
                    // stops the whole start.
                    Veldadex1KCertificateService.ValidateServiceData(this.VeldadexServiceStatusData);
                }

                if (this.ServiceSettings.ReviewLogger_Enabled)
                {
                    _accessLogWatcher.Start();
                }

                if (this.ServiceSettings.UserSync_Enabled)
                {
                    // User sync starts only when at least one group or access-block relationship
                    // exists; without one the service enters Error but TryStart still returns
                    // true.
                    if (this.ServiceSettings.ControllerVELDADEXGroupRelationships.Select(r => r.Controller).Any() || this.ServiceSettings.ControllerVELDADEXAccessBlockRelationships.Select(r => r.Controller).Any())
                    {
                        this.UserSync.Start();
                    }
                    else
                    {
                        Log.Write(LogLevel.Warn, ResourceStrings.FromMilliseconds(184078));
                        this.ChangeStateAndTransition(RunningStates.Error, ResourceStrings.FromMilliseconds(184288));
                    }
                }

                // Subscribed only after the parts start, so a start that throws leaves no handler
                // attached.
                this.context.MessagingServices.MessageReceived += this.SessionProvider_MessageReceived;
                this.RaiseNotification(new ServiceDataEventArgs(this.settings.ID, SerializeHelper.SerializeItem(this.VeldadexServiceStatusData)));
                return true;
            }
            catch (Exception e)
            {
                // The catch sets the Maximum state, logs, reports Error with the exception text
                // and returns false.
                this.currentState2 = Level2.Maximum;
                Log.WriteException(LogLevel.Warn, e, ResourceStrings.FromMilliseconds(184411) + this.ServiceSettings.Name);
                this.ChangeStateAndTransition(RunningStates.Error, e.Message);
                return false;
            }
        }

        public override void Start(CommunicationServiceSettings serviceSettings, DatabaseManager databaseManager)
        {
            // The base call must come first, since it provides the settings and context used
            // below.
            base.Start(serviceSettings, databaseManager);
            using (var session = this.context.GetSession())
            {
                var service = session.GetObject<IXLAVO.Integriti.DbObjects.CommunicationService>(this.ServiceSettings.ID);
                // If the service record is missing, the method returns before the client, user
                // sync and watcher are made, so those members stay null.
                if (service == null) return;

                // Missing or empty stored data gives fresh status data, and data that will not
                // deserialize is logged and also replaced.
                if (string.IsNullOrEmpty(service.Status?.ServiceData))
                {
                    this.VeldadexServiceStatusData = new IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData();
                }
                else
                {
                    try
                    {
                        this.VeldadexServiceStatusData = SerializeHelper.DeserializeItem<IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData>(service.Status?.ServiceData);
                    }
                    catch (Exception e)
                    {
                        this.VeldadexServiceStatusData = new IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData();
                        Log.WriteException(LogLevel.Error, e, string.Format(ResourceStrings.FromMilliseconds(184514), ResourceStrings.FromMilliseconds(184672), this.ServiceSettings.Name, this.ServiceSettings.ID));
                    }
                }

                if (this.ServiceSettings.CardCodecSerialized != null)
                {
                    // Resolves the stored codec reference to a live object; it becomes null if the
                    // loaded object is not a CustomEnhancement.
                    this.ServiceSettings.UserSync_CardCodec = session.GetObject(this.ServiceSettings.CardCodecSerialized.Type, this.ServiceSettings.CardCodecSerialized.ID) as CustomEnhancement;
                }

                // The client, user sync and watcher are all handed the same status data reference
                // and this service.
                this.VeldadexApi = new Veldadex1KClient(this.ServiceSettings, this.VeldadexServiceStatusData, this);
                this.UserSync = new AccessProfileSync(this, this.VeldadexApi, this.VeldadexServiceStatusData);
                _accessLogWatcher = new AccessLogWatcher(this, this.OrmSession, this.VeldadexApi, this.VeldadexServiceStatusData);
            }
        }

        internal void SaveServiceStatus()
        {
            // Publishes the current status data; other parts call this after they change it.
            this.RaiseNotification(new ServiceDataEventArgs(this.settings.ID, SerializeHelper.SerializeItem(this.VeldadexServiceStatusData)));
        }

        private void SessionProvider_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Only virtual card read messages are forwarded; all other messages are ignored.
            if (e.Message is InvokeVirtualCardReadMessage virtualCardReadMessage)
            {
                this.VirtualCardBadgeReceived?.Invoke(this, new VirtualCardBadgeMessageEventArgs(virtualCardReadMessage));
            }
        }

        #region Public Methods

        /// <summary>
        /// Keeps the text from the first whitespace character onward and parses it as an unsigned
        /// number. For example, "lift 42" gives " 42", which parses to 42 and yields a Lift key.
        /// Text with no whitespace leaves an empty string, and a failed parse, zero or a value of
        /// 0xFFFFFF or more all return 0.
        /// </summary>
        internal long ParseEntityId(string guid)
        {
            if (String.IsNullOrWhiteSpace(guid)) return 0;
            if (uint.TryParse(new string(guid.SkipWhile(c => !char.IsWhiteSpace(c)).ToArray()), out var liveId) && liveId != 0 && liveId < 0xFFFFFF)
            {
                return NaturalKey.Create(0, EntityType.Lift, liveId);
            }
            return 0;
        }

        public ReviewBuilder CreateReview()
        {
            // Returns a new builder passed through ConfigureReview by ThenApply.
            return new ReviewBuilder().ThenApply(ConfigureReview);
        }

        /// <summary>
        /// Despite their names, lastDigit takes the hundreds digit and secondLastDigit the tens
        /// digit. For 123 they are 1 and 2; for 45 the hundreds digit is 0, so the tens digit 4 is
        /// returned directly. Otherwise both digits are formatted together and parsed as a byte,
        /// which throws if the result does not fit.
        /// </summary>
        internal byte ComputeCheckDigit(int liftId)
        {
            int maxSize = 3;
            int len = 2;
            int lastDigit = liftId / (int)Math.Pow(10, maxSize - 1) % 10;
            int secondLastDigit = liftId / (int)Math.Pow(10, len - 1) % 10;

            return (lastDigit == 0) ? (byte)secondLastDigit : byte.Parse(string.Format(ResourceStrings.FromMilliseconds(10844), lastDigit, secondLastDigit));
        }

        internal int GetLiftCarAddress(LiftCar veldadexLiftCar)
        {
            // The controller ID metadata must be a numeric string, or int.Parse throws.
            int bcIp = int.Parse(veldadexLiftCar.Controller.GetArbitraryMetadata(this.ServiceSettings.ControllerIdArbitraryMetadataKey) as string);

            string sourceId = veldadexLiftCar.Controller.GetArbitraryMetadata(this.ServiceSettings.SourceIdArbitraryMetadataKey) as string;
            if (sourceId == null) sourceId = ResourceStrings.FromMilliseconds(184707);

            // The flag is 0 when the source ID is absent or equals the default, and 1 for any
            // other value.
            int liveMode = !string.Equals(sourceId, ResourceStrings.FromMilliseconds(184707)) ? 1 : 0;
            string carHostAddressFormat = ResourceStrings.FromMilliseconds(184718);
            string post = bcIp.ToString(ResourceStrings.FromMilliseconds(184741));
            byte pre = veldadexLiftCar.EMSLiftNumber;
            // The controller ID, the lift number and the flag are formatted into one string and
            // parsed back as the address, so the formatted text must be numeric.
            return int.Parse(string.Format(carHostAddressFormat, post, pre.ToString(ResourceStrings.FromMilliseconds(184741)), liveMode));
        }

        internal void HandleLogEntry(AccessLogEntryBase kal)
        {
            // Entries that do not open a session are checked for a close; a close drops its
            // session from the table and any other entry is ignored.
            if (!(kal is SessionOpenLogEntry sessionOpen))
            {
                _ = kal is SessionCloseLogEntry closeEntry && this.SessionIdToLogEntry.TryRemove(closeEntry.AccessSessionId, out var _);
                return;
            }

            // TryAdd keeps the first entry when the same session ID opens twice.
            _ = this.SessionIdToLogEntry.TryAdd(sessionOpen.SessionId, sessionOpen);
        }

        internal void UpdateCertificate(global::IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KCertificateDetails al)
        {
            Log.Write(LogLevel.Debug, string.Format("Certificate details have been received: {0}", al.CertificateThumbprint));
            // The updated status data is published at once, so the stored copy keeps the new
            // certificate details.
            this.VeldadexServiceStatusData.UpdateCertificateDetails(al);
            this.RaiseNotification(new ServiceDataEventArgs(this.settings.ID, SerializeHelper.SerializeItem(this.VeldadexServiceStatusData)));
        }

        #endregion Public Methods

        private void ConfigureReview(ReviewBuilder review)
        {
            review.Level = ReviewBase.Levels.Information;
            review.Transition = ReviewBase.Transitions.CommunicationServiceStateChanged;
            // The description is the service name followed by a fixed resource text.
            review.Description = this.settings.Name + ResourceStrings.FromMilliseconds(162190);
            review.ServerName = this.context.ServerInstance.Name;
        }
    }
}
