namespace AiphonePlugin
{
    using App.Holders;
    using IXLAVO.Integration.Util;
    using IXLAVO.Integriti.Integration.Interface;
    using System;
    using System.ComponentModel;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// Aiphone event types with their descriptions and associated transitions.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EventType
    {
        /// <summary>
        /// Gets the begin call event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Activation)]
        [IRDescription(@"Begin Call")]
        BeginCall = 0,
        /// <summary>
        /// Gets the begin communication event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Activation)]
        [IRDescription(@"Begin Communication")]
        BeginCommunication = 1,
        /// <summary>
        /// Gets the door release event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Unlocked)]
        [IRDescription(@"Door Release Indication")]
        DoorRelease = 10,
        /// <summary>
        /// Gets the end communication event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Deactivation)]
        [IRDescription(@"End Communication")]
        EndCommunication = 11,
        /// <summary>
        /// Gets the change contact event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Active, "true")]
        [AssociatedTransitionAttribute(Transitions.Inactive, "false")]
        [IRDescription(@"Change Contact")]
        ChangeContact = 100,
        /// <summary>
        /// Gets the unit error event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.PredeterminedFail)]
        [IRDescription(@"Unit Error")]
        UnitError = 101,
        /// <summary>
        /// Gets the begin broadcast event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Initiated)]
        [IRDescription(@"Begin Broadcast")]
        BeginBroadcast = 110,
        /// <summary>
        /// Gets the end broadcast event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Deactivation)]
        [IRDescription(@"End Broadcast")]
        EndBroadcast = 111,
        /// <summary>
        /// Gets the begin transfer event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.OutgoingCall)]
        [IRDescription(@"Begin Transfer")]
        BeginTransfer = 1000,
        /// <summary>
        /// Gets the end transfer event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Deactivation)]
        [IRDescription(@"End Transfer")]
        EndTransfer = 1001,
        /// <summary>
        /// Gets the periodical transmission event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Periodical Transmission (Heartbeat)")]
        PeriodicalTransmission = 1010,
        /// <summary>
        /// Gets the expanded event event description.
        /// </summary>
        [IRDescription(@"Expanded Event")]
        ExpandedEvent = 1011,
        /// <summary>
        /// Gets the initialisation notice event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Initialisation Notice")]
        InitialisationNotice = 1111,
        /// <summary>
        /// Gets the end outgoing call event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Deactivation)]
        [IRDescription(@"End Outgoing Call")]
        EndOutgoingCall = 0x05F5E100,
        /// <summary>
        /// Gets the begin incoming call event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Activation)]
        [IRDescription(@"Begin Incoming Call")]
        BeginIncomingCall = 0x05F5E101,
        /// <summary>
        /// Gets the end incoming call event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Deactivation)]
        [IRDescription(@"End Incoming Call")]
        EndIncomingCall = 100000010,
        /// <summary>
        /// Gets the latch reset option input event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Latch Reset (Option Input)")]
        LatchResetOptionInput = 100000100,
        /// <summary>
        /// Gets the latch reset end communication event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Latch Reset (End Communication)")]
        LatchResetEndCommunication = 100000101,
        /// <summary>
        /// Gets the change call destination event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.OutgoingCall)]
        [IRDescription(@"Change Call Destination")]
        ChangeCallDestination = 100000110,
        /// <summary>
        /// Gets the call failure event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.PredeterminedFail)]
        [IRDescription(@"Call Failure")]
        CallFailure = 100001000,
        /// <summary>
        /// Gets the begin incoming transfer call event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Begin Incoming Transfer Call")]
        BeginIncomingTransferCall = 100010000,
        /// <summary>
        /// Gets the begin on hold event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GetState)]
        [IRDescription(@"Begin On Hold")]
        BeginOnHold = 100010001,
        /// <summary>
        /// Gets the end on hold event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GetState)]
        [IRDescription(@"End On Hold")]
        EndOnHold = 100010010,
        /// <summary>
        /// Gets the begin incoming live page event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Initiated)]
        [IRDescription(@"Begin Incoming Live Page")]
        BeginIncomingLivePage = 100100000,
        /// <summary>
        /// Gets the end incoming live page event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Deactivation)]
        [IRDescription(@"End Incoming Live Page")]
        EndIncomingLivePage = 100100001,
        /// <summary>
        /// Gets the begin incoming message page event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Initiated)]
        [IRDescription(@"Begin Incoming Message Page")]
        BeginIncomingMessagePage = 100100010,
        /// <summary>
        /// Gets the end incoming message page event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Deactivation)]
        [IRDescription(@"End Incoming Message Page")]
        EndIncomingMessagePage = 100100011,
        /// <summary>
        /// Gets the begin incoming external input page event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Initiated)]
        [IRDescription(@"Begin Incoming External Input Page")]
        BeginIncomingExternalInputPage = 100100100,
        /// <summary>
        /// Gets the end incoming external input page event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Deactivation)]
        [IRDescription(@"End Incoming External Input Page")]
        EndIncomingExternalInputPage = 100100101,
        /// <summary>
        /// Gets the paging failure event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.PredeterminedFail)]
        [IRDescription(@"Paging Failure")]
        PagingFailure = 100101000,
        /// <summary>
        /// Gets the begin monitoring event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Begin Monitoring")]
        BeginMonitoring = 100110000,
        /// <summary>
        /// Gets the end monitoring event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"End Monitoring")]
        EndMonitoring = 100110001,
        /// <summary>
        /// Gets the begin monitored event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Begin Monitored")]
        BeginMonitored = 100110010,
        /// <summary>
        /// Gets the end monitored event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"End Monitored")]
        EndMonitored = 100110011,
        /// <summary>
        /// Gets the monitoring failure event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.PredeterminedFail)]
        [IRDescription(@"Monitoring Failure")]
        MonitoringFailure = 100111000,
        /// <summary>
        /// Gets the answer call event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.Activation)]
        [IRDescription(@"Answer Call")]
        AnswerCall = 101000000,
        /// <summary>
        /// Gets the privacy state begin event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Privacy State Begin")]
        PrivacyStateBegin = 101000001,
        /// <summary>
        /// Gets the privacy state end event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Privacy State End")]
        PrivacyStateEnd = 101000010,
        /// <summary>
        /// Gets the ten key input event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GeneralCheck)]
        [IRDescription(@"10-Key Input")]
        TenKeyInput = 101000011,
        /// <summary>
        /// Gets the speed dial 1 event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GeneralCheck)]
        [IRDescription(@"Speed Dial 1")]
        SpeedDial1 = 101001000,
        /// <summary>
        /// Gets the speed dial 2 event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GeneralCheck)]
        [IRDescription(@"Speed Dial 2")]
        SpeedDial2 = 101001001,
        /// <summary>
        /// Gets the speed dial 3 event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GeneralCheck)]
        [IRDescription(@"Speed Dial 3")]
        SpeedDial3 = 101001010,
        /// <summary>
        /// Gets the speed dial 4 event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GeneralCheck)]
        [IRDescription(@"Speed Dial 4")]
        SpeedDial4 = 101001011,
        /// <summary>
        /// Gets the speed dial 5 event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GeneralCheck)]
        [IRDescription(@"Speed Dial 5")]
        SpeedDial5 = 101001100,
        /// <summary>
        /// Gets the speed dial 6 event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GeneralCheck)]
        [IRDescription(@"Speed Dial 6")]
        SpeedDial6 = 101001101,
        /// <summary>
        /// Gets the speed dial 7 event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GeneralCheck)]
        [IRDescription(@"Speed Dial 7")]
        SpeedDial7 = 101001110,
        /// <summary>
        /// Gets the speed dial 8 event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.GeneralCheck)]
        [IRDescription(@"Speed Dial 8")]
        SpeedDial8 = 101001111,
        /// <summary>
        /// Gets the begin record event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Begin Recording")]
        BeginRecord = 101010000,
        /// <summary>
        /// Gets the end record event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"End Recording")]
        EndRecord = 101010001,
        /// <summary>
        /// Gets the recording memory full event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.PredeterminedFail)]
        [IRDescription(@"Recording Memory Full")]
        RecordingMemoryFull = 101011000,
        /// <summary>
        /// Gets the sd card error event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.PredeterminedFail)]
        [IRDescription(@"SD Card Error")]
        SDCardError = 101100000,
        /// <summary>
        /// Gets the sip registration failure event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.PredeterminedFail)]
        [IRDescription(@"SIP Registration Failure")]
        SipRegistrationFailure = 101100001,
        /// <summary>
        /// Gets the network camera event event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Network Camera Event")]
        NetworkCameraEvent = 101101000,
        /// <summary>
        /// Gets the passed line supervision event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Passed Line Supervision")]
        PassedLineSupervision = 0x0BEBC200,
        /// <summary>
        /// Gets the failed line supervision event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.PredeterminedFail)]
        [IRDescription(@"Failed Line Supervision")]
        FailedLineSupervision = 0x0BEBC201,
        /// <summary>
        /// Gets the passed device check event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Passed Device Check")]
        PassedDeviceCheck = 200001000,
        /// <summary>
        /// Gets the failed device check event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.PredeterminedFail)]
        [IRDescription(@"Failed Device Check")]
        FailedDeviceCheck = 200001001,
        /// <summary>
        /// Gets the unknown event event description.
        /// </summary>
        [AssociatedTransitionAttribute(Transitions.HistoryRecord)]
        [IRDescription(@"Unknown")]
        Unknown = 0xFFFF,
    }
}
