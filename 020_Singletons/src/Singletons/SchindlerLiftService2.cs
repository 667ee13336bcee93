/*
 * Runs a lift integration service with two channels that are switched on separately: a review
 * listener built on a floor cache, and a review sync client. Start loads the stored service data
 * and resolves configured objects from the database. TryStart then resets the service, subscribes
 * to each enabled channel's fault event and starts that channel. Each channel keeps its own state,
 * and the property setters fold the two into the shared currentState2, which drives the reported
 * status text. Faults, resets and restarts each raise a state change plus a notification carrying
 * the serialized service data, and static helpers convert between user IDs and card-number strings
 * under two mapping schemes.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using ReviewBase = IXLAVO.Integriti.DbObjects.ReviewBase;

namespace Singletons
{
    using LiftFloor = IXLAVO.Integriti.DbObjects.LiftFloor;

    public class SchindlerLiftService2 : CommunicationServiceBase
    {
        #region Properties

        /// <summary>
        /// Created in Start. It is started and stopped only while SDLdb_Enabled is set, and its
        /// Faulted event drives EnhancementState.
        /// </summary>
        private ReviewSyncClient _reviewSyncClient;

        /// <summary>
        /// A typed view of the base class's settings; the cast throws if the service was started
        /// with another settings type.
        /// </summary>
        internal SchindlerLiftIntegrationServiceSettings Settings => (SchindlerLiftIntegrationServiceSettings)settings;
        internal DatabaseManager Host => context;

        /// <summary>
        /// Loaded or created in Start, and serialized into every service-data notification this
        /// class raises.
        /// </summary>
        internal SchindlerServiceData SchindlerStatusData { get; set; }
        /// <summary>
        /// Listener for the SDLPort channel; any ReviewChanged event from it is handled as a
        /// failure that sets FloorState to Maximum.
        /// </summary>
        public ReviewListener ReviewLogger { get; private set; }

        /// <summary>
        /// State of the sync-client channel, which is started only when SDLdb_Enabled is set.
        /// </summary>
        private Level2 _enhancementState;
        private Level2 EnhancementState
        {
            get => _enhancementState;
            set
            {
                _enhancementState = value;

                // When the floor channel (SDLPort) is disabled, this state alone becomes the
                // combined state; otherwise the two channel states are compared.
                if (!Settings.SDLPort_Enabled)
                {
                    currentState2 = _enhancementState;
                    return;
                }

                // When both channels agree, the combined state follows them. When they differ,
                // Maximum on either side wins, and any other mismatch leaves currentState2
                // unchanged.
                if (_enhancementState == _floorState)
                {
                    currentState2 = _enhancementState;
                    return;
                }

                if (_enhancementState == Level2.Maximum)
                {
                    currentState2 = Level2.Maximum;
                }
            }
        }

        private Level2 _floorState;
        private Level2 FloorState
        {
            get => _floorState;
            set
            {
                _floorState = value;
                // Mirrors EnhancementState's setter. For example, with both channels enabled,
                // Reset sets FloorState to Off while the enhancement state is still On, which
                // leaves currentState2 at On; then EnhancementState = Off matches and sets it to
                // Off.
                if (!Settings.SDLdb_Enabled)
                {
                    currentState2 = _floorState;
                    return;
                }
                if (_floorState == _enhancementState)
                {
                    currentState2 = value;
                    return;
                }
                if (_floorState == Level2.Maximum)
                {
                    currentState2 = Level2.Maximum;
                }
            }
        }
        /// <summary>
        /// Picks the translated status text from the combined state. For Maximum it separates three
        /// cases: both channels at Maximum, only the sync-client channel at Maximum, and any other
        /// case.
        /// </summary>
        private string CommunicationReportError
        {
            get
            {
                switch (currentState2)
                {
                    case default(Level2):
                        return TS.Translate(ResourceStrings.FromMilliseconds(118170));
                    case Level2.On:
                        return TS.Translate(ResourceStrings.FromMilliseconds(132730));
                    case Level2.Maximum:
                        return EnhancementState == Level2.Maximum && FloorState == Level2.Maximum
                            ? TS.Translate(ResourceStrings.FromMilliseconds(152369))
                            : EnhancementState == Level2.Maximum
                                ? TS.Translate(ResourceStrings.FromMilliseconds(152418))
                                : TS.Translate(ResourceStrings.FromMilliseconds(152471));
                    // Any other state value yields an empty string.
                    default:
                        return "";
                }
            }
        }

        #endregion Properties


        #region ServiceBase Functions

        /// <summary>
        /// Creates the ReviewLogger, the sync client and SchindlerStatusData, which TryStart, Reset
        /// and the fault handlers use.
        /// </summary>
        public override void Start(CommunicationServiceSettings serviceSettingsBase, DatabaseManager databaseManager)
        {
            base.Start(serviceSettingsBase, databaseManager);
            using (var session = Host.GetSession())
            {
                var dbCommunicationServices = session.GetObject<CommunicationService>(Settings.ID);
                if (dbCommunicationServices == null)
                {
                    // With no matching service record, the method returns before the status data,
                    // listener and sync client are created.
                    return;
                }

                // Empty stored data starts from a fresh object. Data that fails to deserialize is
                // also replaced by a fresh object and logged as a warning, so Start does not fail.
                if (string.IsNullOrEmpty(dbCommunicationServices.Status?.ServiceData))
                    SchindlerStatusData = new SchindlerServiceData();
                else
                {
                    try
                    {
                        SchindlerStatusData = dbCommunicationServices.Status?.ServiceData.DeserializeItem<SchindlerServiceData>();
                    }
                    catch (Exception e)
                    {
                        SchindlerStatusData = new SchindlerServiceData();
                        Log.WriteException(LogLevel.Warning, e, ResourceStrings.FromMilliseconds(118533), Settings.Name, Settings.ID);
                    }
                }

                // The settings hold only the type and ID of the codec and the boarding floor.
                // These are resolved to objects in this session, and each as cast leaves null when
                // the stored object is of another type.
                if (Settings.SDLdb_CustomCardCodecSerialized != null)
                {
                    Settings.SDLdb_CustomCardCodec = session.GetObject(Settings.SDLdb_CustomCardCodecSerialized.Type, Settings.SDLdb_CustomCardCodecSerialized.ID) as CustomEnhancement;
                }

                if (Settings.m_boardingFloorTypedId != null)
                {
                    Settings.BoardingFloor = session.GetObject(Settings.m_boardingFloorTypedId.Type, Settings.m_boardingFloorTypedId.ID) as LiftFloor;
                }

                ReviewLogger = new ReviewListener(this, new SchindlerLiftFloorCache(Settings, databaseManager));
                _reviewSyncClient = new ReviewSyncClient(this);
            }
        }

        protected override bool TryStart()
        {
            try
            {
                // Reset stops and unsubscribes any channel left running, so handlers are not
                // attached twice. It returns at once while currentState2 still holds its default
                // value.
                Reset();
                currentState2 = Level2.On;

                if (Settings.SDLPort_Enabled)
                {
                    // Subscribe and mark the channel On before Start, so a fault raised during
                    // start-up is still seen and is not overwritten afterwards.
                    ReviewLogger.ReviewChanged += ReviewListenerStateChange;
                    FloorState = Level2.On;
                    ReviewLogger.Start();
                }

                if (Settings.SDLdb_Enabled)
                {
                    _reviewSyncClient.Faulted += SyncClientStateChange;
                    EnhancementState = Level2.On;
                    _reviewSyncClient.Start();
                }

                // Started channels are reported as Connecting rather than running, as the
                // ResetFloorState and ResetEnhancementState methods also do.
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Connecting, CommunicationReportError), true);
                RaiseNotification(new ServiceDataEventArgs(settings.ID, SchindlerStatusData.SerializeItem()));

                return true;
            }
            catch (Exception e)
            {
                // Any failure while starting sets the combined state to Maximum, logs the error,
                // reports Error with the exception message and returns false.
                currentState2 = Level2.Maximum;
                Log.WriteException(LogLevel.Error, e, ResourceStrings.FromMilliseconds(120458), settings.Name);
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Error, e.Message), true);
                return false;
            }
        }

        public override void Reset()
        {
            // While currentState2 holds its default value, Reset neither stops channels nor raises
            // events.
            if (currentState2 == default(Level2))
                return;
            // Forcing On first clears any Maximum, so the Off assignments below can bring the
            // combined state to Off even after a channel fault.
            currentState2 = Level2.On;

            try
            {
                if (Settings.SDLPort_Enabled)
                {
                    ReviewLogger.Stop();
                    ReviewLogger.ReviewChanged -= ReviewListenerStateChange;
                    FloorState = Level2.Off;
                }

                if (Settings.SDLdb_Enabled)
                {
                    _reviewSyncClient.Stop();
                    _reviewSyncClient.Faulted -= SyncClientStateChange;
                    EnhancementState = Level2.Off;
                }
            }
            catch (Exception e)
            {
                // A failure while stopping is logged and does not block the Stopped report below,
                // but any handler whose removal came after the throwing call stays attached.
                Log.WriteException(LogLevel.Error, e, ResourceStrings.FromMilliseconds(120563), settings.Name);
            }

            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Stopped, CommunicationReportError), true);
            RaiseNotification(new ServiceDataEventArgs(settings.ID, SchindlerStatusData.SerializeItem()));
        }

        /// <summary>
        /// Returns the floor channel to On and reports Connecting; it does nothing when the channel
        /// is already On.
        /// </summary>
        internal void ResetFloorState()
        {
            if (FloorState == Level2.On) return;
            FloorState = Level2.On;
            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Connecting, CommunicationReportError), true);
            RaiseNotification(new ServiceDataEventArgs(settings.ID, SchindlerStatusData.SerializeItem()));
        }

        private void ReviewListenerStateChange(object sender, EventArgs e)
        {
            var listener = sender as ReviewListener;
            if (sender == null) return;
            // The floor channel goes to Maximum, and an error review event is recorded with the
            // listener's LastError and the service name as format arguments. Stopped is then
            // reported with the text for the resulting combined state.
            FloorState = Level2.Maximum;
            RecordReviewEvent(ReviewBase.Levels.Error, ReviewBase.Transitions.SchindlerLift_FloorSyncFailed, TS.Translate(ResourceStrings.FromMilliseconds(126467)), listener.LastError, Settings.Name);
            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Stopped, CommunicationReportError), true);
            RaiseNotification(new ServiceDataEventArgs(settings.ID, SchindlerStatusData.SerializeItem()));
        }

        /// <summary>
        /// Sync-client counterpart of ResetFloorState: no effect when already On, otherwise sets On
        /// and reports Connecting.
        /// </summary>
        internal void ResetEnhancementState()
        {
            if (EnhancementState == Level2.On) return;
            EnhancementState = Level2.On;
            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Connecting, CommunicationReportError), true);
            RaiseNotification(new ServiceDataEventArgs(settings.ID, SchindlerStatusData.SerializeItem()));
        }

        private void SyncClientStateChange(object sender, EventArgs e)
        {
            var syncClient = sender as ReviewSyncClient;
            if (sender == null) return;
            // Same failure handling as the floor channel, but for the sync client, using its
            // LastError and the review-sync transition.
            EnhancementState = Level2.Maximum;
            RecordReviewEvent(ReviewBase.Levels.Error, ReviewBase.Transitions.SchindlerLift_ReviewSyncFailed, TS.Translate(ResourceStrings.FromMilliseconds(152520)), syncClient.LastError, Settings.Name);
            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Stopped, CommunicationReportError), true);
            RaiseNotification(new ServiceDataEventArgs(settings.ID, SchindlerStatusData.SerializeItem()));
        }

        /// <summary>
        /// Pushes the current status data without changing any state.
        /// </summary>
        internal void PublishServiceData()
        {
            RaiseNotification(new ServiceDataEventArgs(settings.ID, SchindlerStatusData.SerializeItem()));
        }

        #endregion ServiceBase Functions


        /// <summary>
        /// Converts User ID to Schindler Card Number
        /// </summary>
        /// <param name="serviceSettings"> Schindler Service Configuration</param>
        /// <param name="userID">User ID to convert</param>
        /// <returns></returns>
        internal static string FormatUserId(SchindlerLiftIntegrationServiceSettings serviceSettings, long userID)
        {
            switch (serviceSettings.SDLdb_UserIDMappingScheme)
            {
                case UserIDMappingScheme.Legacy:
                    // Keeps only the low eight decimal digits of the subkey. For example, a subkey
                    // of 123456789 becomes 23456789, which is then formatted with a resource
                    // format string after the prefix.
                    var cardNumber = (int)NaturalKey.GetSubkey(userID) % 100000000;
                    return serviceSettings.SDLdb_UserIDPrefix + cardNumber.ToString(ResourceStrings.FromMilliseconds(152660));
                case UserIDMappingScheme.WithPartition:
                    // Combines the prefix, the partition or controller ID and the subkey through a
                    // resource format string.
                    return string.Format(ResourceStrings.FromMilliseconds(152665), serviceSettings.SDLdb_UserIDPrefix, NaturalKey.GetPartitionOrControllerID(userID), NaturalKey.GetSubkey(userID));
            }
            // Any scheme other than the two handled values throws.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Converts Card Number to User ID
        /// </summary>
        /// <param name="serviceSettings">Schindler Service Configuration</param>
        /// <param name="cardNumber">Card Number to convert</param>
        /// <returns></returns>
        internal static long ParseUserId(SchindlerLiftIntegrationServiceSettings serviceSettings, string cardNumber)
        {
            switch (serviceSettings.SDLdb_UserIDMappingScheme)
            {
                case UserIDMappingScheme.Legacy:
                    return GetConvertToIntegratedId(serviceSettings, cardNumber);
                case UserIDMappingScheme.WithPartition:
                    return GetConvertToIxlevanId(serviceSettings, cardNumber);
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Returns zero for every input that cannot be converted.
        /// </summary>
        private static long GetConvertToIntegratedId(SchindlerLiftIntegrationServiceSettings serviceSettings, string cardNumber)
        {
            if (string.IsNullOrEmpty(cardNumber))
                return 0;

            // Leading non-digit characters are skipped without comparing them to the prefix. The
            // rest must parse as an unsigned integer, be nonzero and be below 16777215. For
            // example, AB1234 gives user 1234 in partition 0, while AB12X fails to parse and gives
            // 0.
            if (uint.TryParse(new string(cardNumber.SkipWhile(i => !char.IsDigit(i)).ToArray()), out var number)
                && number != 0 && number < 16777215)
                return NaturalKey.Create(0, EntityType.User, number);

            return 0;
        }

        private static long GetConvertToIxlevanId(SchindlerLiftIntegrationServiceSettings serviceSettings,
            string cardNumber)
        {
            // The prefix is removed by length only, not compared. The remainder must split on dots
            // into exactly two parts: a ushort facility number and a uint number. With prefix S,
            // S3.1042 gives facility 3 and number 1042, while S3 or S3.1.2 gives 0.
            if (string.IsNullOrEmpty(cardNumber) || cardNumber.Length <= serviceSettings.SDLdb_UserIDPrefix.Length)
            {
                return 0;
            }

            var vals = cardNumber.Substring(serviceSettings.SDLdb_UserIDPrefix.Length).Split('.');
            if (vals.Length != 2)
            {
                return 0;
            }

            if (ushort.TryParse(vals[0], out var facilityNumber) && uint.TryParse(vals[1], out var number))
            {
                return NaturalKey.Create(facilityNumber, EntityType.User, number);
            }

            return 0;
        }

        /// <summary>
        /// The message is expanded with string.Format before it reaches RecordTransition, so it
        /// must be a valid composite format string for the supplied arguments, or a FormatException
        /// is thrown.
        /// </summary>
        internal void RecordReviewEvent(ReviewBase.Levels level, ReviewBase.Transitions transition, string message, params object[] args)
        {
            RecordTransition(string.Format(message, args), transition, level);
        }
    }
}
