using System.Windows.Forms;
using System.ComponentModel;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using Axis2NPlugin.PluginDescription;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Integriti.Integration.Interface.ComponentBases;
using Axis2NPlugin.Util;
using IXLAVO.Integration.RTSP;
using Newtonsoft.Json;
using App.Integriti.Axis2N;

namespace Axis2NPlugin
{
    #region Enums

    /// <summary>
    /// Numeric values are fixed rather than positional, so new members need fresh numbers and
    /// existing ones must keep theirs.
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum EventType
    {
        [DisplayText("Device State")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        DeviceState = 1,

        [DisplayText("Audio Loop Test")]
        [AssociatedTransition(Transitions.SendAudioTestResult)]
        AudioLoopTest = 2,

        [DisplayText("Motion Detected")]
        [AssociatedTransition(Transitions.MotionDetected, "in")]
        [AssociatedTransition(Transitions.MotionDetected, "out")]
        MotionDetected = 3,

        [DisplayText("Noise Detected")]
        [AssociatedTransition(Transitions.NoiseDetected, "in")]
        [AssociatedTransition(Transitions.NoiseDetected, "out")]
        NoiseDetected = 4,

        /// <summary>
        /// Key pressed, key released and code entered all map to CodeEntered, so these events
        /// cannot be told apart by transition alone.
        /// </summary>
        [DisplayText("Key Pressed")]
        [AssociatedTransition(Transitions.CodeEntered)]
        KeyPressed = 5,

        [DisplayText("Key Released")]
        [AssociatedTransition(Transitions.CodeEntered)]
        KeyReleased = 6,

        [DisplayText("Code Entered")]
        [AssociatedTransition(Transitions.CodeEntered)]
        CodeEntered = 7,

        [DisplayText("Card Entered")]
        [AssociatedTransition(Transitions.CardEntered)]
        CardEntered = 8,

        [DisplayText("Input Changed")]
        [AssociatedTransition(Transitions.InputActive, "true")]
        [AssociatedTransition(Transitions.InputInactive, "false")]
        InputChanged = 9,

        [DisplayText("Output Changed")]
        [AssociatedTransition(Transitions.OutputActive, "true")]
        [AssociatedTransition(Transitions.OutputInactive, "false")]
        OutputChanged = 10,

        /// <summary>
        /// Active maps to DoorState while inactive maps to SwitchInactive, so the two values of
        /// this event lead to transitions of different kinds.
        /// </summary>
        [DisplayText("Switch State Changed")]
        [AssociatedTransition(Transitions.DoorState, "true")]
        [AssociatedTransition(Transitions.SwitchInactive, "false")]
        SwitchStateChanged = 11,

        /// <summary>
        /// A call state event may end in one of four transitions depending on its state text, and
        /// the last attribute, which has no value, covers any other state.
        /// </summary>
        [DisplayText("Call State Changed")]
        [AssociatedTransition(Transitions.CallConnecting, "connecting")]
        [AssociatedTransition(Transitions.CallRinging, "ringing")]
        [AssociatedTransition(Transitions.CallConnected, "connected")]
        [AssociatedTransition(Transitions.CallTerminated, "terminated")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        CallStateChanged = 12,

        [DisplayText("Registration State Changed")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        RegistrationStateChanged = 13,

        [DisplayText("Tamper Switch Activated")]
        [AssociatedTransition(Transitions.TamperSwitchActivated)]
        TamperSwitchActivated = 14,

        [DisplayText("Unauthorized Door Open")]
        [AssociatedTransition(Transitions.UnauthorizedDoorOpen, "in")]
        [AssociatedTransition(Transitions.UnauthorizedDoorOpen, "out")]
        UnauthorizedDoorOpen = 15,

        /// <summary>
        /// Shares the UnauthorizedDoorOpen transitions with the member above, so both events drive
        /// the same in and out follow-up.
        /// </summary>
        [DisplayText("Door Open Too Long")]
        [AssociatedTransition(Transitions.UnauthorizedDoorOpen, "in")]
        [AssociatedTransition(Transitions.UnauthorizedDoorOpen, "out")]
        DoorOpenTooLong = 16,

        /// <summary>
        /// Blocked, authenticated and rejected logins all map to UsernameToken.
        /// </summary>
        [DisplayText("Login Blocked")]
        [AssociatedTransition(Transitions.UsernameToken)]
        LoginBlocked = 17,

        [DisplayText("User Authenticated")]
        [AssociatedTransition(Transitions.UsernameToken)]
        UserAuthenticated = 18,

        /// <summary>
        /// Shares CardEntered with CardEntered itself.
        /// </summary>
        [DisplayText("Card Held")]
        [AssociatedTransition(Transitions.CardEntered)]
        CardHeld = 19,

        [DisplayText("Silent Alarm")]
        [AssociatedTransition(Transitions.Alarm)]
        SilentAlarm = 20,

        [DisplayText("Ap Lock State Change")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        ApLockStateChange = 21,

        [DisplayText("Rex Activated")]
        [AssociatedTransition(Transitions.RexActivated)]
        RexActivated = 22,

        /// <summary>
        /// The value chooses the transition by credential kind, with a fallback attribute that has
        /// no value, so card, finger and code each reach their own credential transition.
        /// </summary>
        [DisplayText("Access Limited")]
        [AssociatedTransition(Transitions.CardEntered, "card")]
        [AssociatedTransition(Transitions.FingerEntered, "finger")]
        [AssociatedTransition(Transitions.CodeEntered, "code")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        AccessLimited = 23,

        [DisplayText("Pairing State Changed")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        PairingStateChanged = 24,

        [DisplayText("Switches Blocked")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        SwitchesBlocked = 25,  

        [DisplayText("Finger Entered")]
        [AssociatedTransition(Transitions.FingerEntered)]
        FingerEntered = 26,

        [DisplayText("Mob Key Entered")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        MobKeyEntered = 27,

        [DisplayText("Door State Changed")]
        [AssociatedTransition(Transitions.DoorState, "opened")]
        [AssociatedTransition(Transitions.DoorState, "closed")]
        DoorStateChanged = 28,

        [DisplayText("User Rejected")]
        [AssociatedTransition(Transitions.UsernameToken)]
        UserRejected = 29,

        [DisplayText("Display Touched")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        DisplayTouched = 30,

        /// <summary>
        /// Kept at 255, apart from the numbered run, so adding events after 30 never collides with
        /// it.
        /// </summary>
        [DisplayText("Unknown")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        Unknown = 255
    }

    /// <summary>
    /// Inherit is 0, the enum default, so an unset codec takes the parent's choice.
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum StreamCodecSelection
    {
        [DisplayText("Inherit From Parent")]
        Inherit = 0,
        [DisplayText("H.264")]
        H264 = 1,
        [DisplayText("MPEG-4 Part 2")]
        Mpeg4 = 2,
        [DisplayText("MJPEG")]
        Mjpeg = 3
    }

    /// <summary>
    /// Lower-case member names, unlike the other enums here, so renaming them changes the text
    /// these values produce when serialized or turned into strings.
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum SwitchAction
    {
        [DisplayText("On")]
        on = 0,
        [DisplayText("Off")]
        off = 1,
        [DisplayText("Trigger")]
        trigger = 2
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a valid reason and an unset field holds no named value.
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum Axis2NEndCallReason
    {
        [DisplayText("Normal")]
        Normal = 1,
        [DisplayText("Rejected")]
        Rejected = 2,
        [DisplayText("Busy")]
        Busy = 3
    }

    /// <summary>
    /// Undefined is 0, so a priority that is never set reads as Undefined.
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum Axis2NCallPriority
    {
        [DisplayText("Undefined")]
        Undefined = 0,
        [DisplayText("Normal")]
        Normal = 1,
        [DisplayText("Priority")]
        Priority = 2,
        [DisplayText("Urgent")]
        Urgent = 3
    }

    #endregion


    #region 2N Plugin Description

    namespace PluginDescription
    {
        #region Command Types 
        /// <summary>
        /// Each command lists the data type that carries its parameters and the device types it
        /// applies to.
        /// </summary>
        [TypeConverter(typeof(DescriptionEnumConverter))]
        public enum Axis2NCommandType
        {
            [DisplayText("Call Intercom")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NCallIntercomCommandData))]
            CallIntercom = 1,

            [DisplayText("Call Phone Number/SIP URI")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NCallNumberCommandData))]
            CallNumber = 2,

            [DisplayText("Answer Call")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NAnswerCallCommandData))]
            AnswerCall = 3,

            [DisplayText("End Call")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NEndCallCommandData))]
            EndCall = 4,

            [DisplayText("Set Output State")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NSetOutputStateCommandData))]
            SetOutputState = 5,

            [DisplayText("Switch Control")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NSwitchControlCommandData))]
            SwitchControl = 6,

            /// <summary>
            /// No data type is given, so restart takes no parameters.
            /// </summary>
            [DisplayText("Restart Intercom")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            RestartSystem = 7,

            /// <summary>
            /// No data type is given. The result comes back through the AudioLoopTest event.
            /// </summary>
            [DisplayText("Audio Test")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            AudioTest = 8


        }
        #endregion
    }
    #endregion
}
