/*
 * Declares the enumerations the plugin uses for intercom event kinds, stream codec choices, switch
 * actions, call end reasons, call priorities and the commands it offers. These types hold only
 * values and attached metadata, with no behaviour of their own. Every enum carries the
 * DescriptionEnumConverter type converter and every member an IRDescription label, so a readable
 * name stays paired with each value. Event kinds are linked to members of Transitions through
 * AssociatedTransition attributes. Command kinds name the device types they support, and six of
 * the eight also name a command data class.
 */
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
using IXLAVO.Util.Translation;

namespace Axis2NPlugin
{
    #region Enums

    /// <summary>
    /// Values are explicit, so reordering members keeps their numbers, but changing a number
    /// changes which member any stored integer maps to. Every member has at least one
    /// AssociatedTransition, and several carry more than one, which the compiler accepts only if
    /// that attribute allows multiple use.
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum EventType
    {
        [IRDescription("Device State")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        DeviceState = 1,

        [IRDescription("Audio Loop Test")]
        [AssociatedTransition(Transitions.SendAudioTestResult)]
        AudioLoopTest = 2,

        /// <summary>
        /// The two attributes name the same transition and differ only in the string argument, "in"
        /// versus "out", so one event kind is paired with two qualified entries.
        /// </summary>
        [IRDescription("Motion Detected")]
        [AssociatedTransition(Transitions.MotionDetected, "in")]
        [AssociatedTransition(Transitions.MotionDetected, "out")]
        MotionDetected = 3,

        [IRDescription("Noise Detected")]
        [AssociatedTransition(Transitions.NoiseDetected, "in")]
        [AssociatedTransition(Transitions.NoiseDetected, "out")]
        NoiseDetected = 4,

        [IRDescription("Key Pressed")]
        [AssociatedTransition(Transitions.CodeEntered)]
        KeyPressed = 5,

        [IRDescription("Key Released")]
        [AssociatedTransition(Transitions.CodeEntered)]
        KeyReleased = 6,

        [IRDescription("Code Entered")]
        [AssociatedTransition(Transitions.CodeEntered)]
        CodeEntered = 7,

        [IRDescription("Card Entered")]
        [AssociatedTransition(Transitions.CardEntered)]
        CardEntered = 8,

        /// <summary>
        /// Here the string argument selects between two different transitions: "true" goes with
        /// InputActive and "false" with InputInactive. OutputChanged and SwitchStateChanged below
        /// follow the same true/false pairing.
        /// </summary>
        [IRDescription("Input Changed")]
        [AssociatedTransition(Transitions.InputActive, "true")]
        [AssociatedTransition(Transitions.InputInactive, "false")]
        InputChanged = 9,

        [IRDescription("Output Changed")]
        [AssociatedTransition(Transitions.OutputActive, "true")]
        [AssociatedTransition(Transitions.OutputInactive, "false")]
        OutputChanged = 10,

        [IRDescription("Switch State Changed")]
        [AssociatedTransition(Transitions.DoorState, "true")]
        [AssociatedTransition(Transitions.SwitchInactive, "false")]
        SwitchStateChanged = 11,

        /// <summary>
        /// Four qualified transitions, one per call state string, are followed by an unqualified
        /// IntegritiSendPluginEvent entry, so this member carries both qualified and unqualified
        /// associations.
        /// </summary>
        [IRDescription("Call State Changed")]
        [AssociatedTransition(Transitions.CallConnecting, "connecting")]
        [AssociatedTransition(Transitions.CallRinging, "ringing")]
        [AssociatedTransition(Transitions.CallConnected, "connected")]
        [AssociatedTransition(Transitions.CallTerminated, "terminated")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        CallStateChanged = 12,

        [IRDescription("Registration State Changed")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        RegistrationStateChanged = 13,

        [IRDescription("Tamper Switch Activated")]
        [AssociatedTransition(Transitions.TamperSwitchActivated)]
        TamperSwitchActivated = 14,

        [IRDescription("Unauthorized Door Open")]
        [AssociatedTransition(Transitions.UnauthorizedDoorOpen, "in")]
        [AssociatedTransition(Transitions.UnauthorizedDoorOpen, "out")]
        UnauthorizedDoorOpen = 15,

        /// <summary>
        /// Carries exactly the same pair of transitions as UnauthorizedDoorOpen above, so the two
        /// event kinds can only be told apart by their value and description, not by their
        /// transitions.
        /// </summary>
        [IRDescription("Door Open Too Long")]
        [AssociatedTransition(Transitions.UnauthorizedDoorOpen, "in")]
        [AssociatedTransition(Transitions.UnauthorizedDoorOpen, "out")]
        DoorOpenTooLong = 16,

        [IRDescription("Login Blocked")]
        [AssociatedTransition(Transitions.UsernameToken)]
        LoginBlocked = 17,

        [IRDescription("User Authenticated")]
        [AssociatedTransition(Transitions.UsernameToken)]
        UserAuthenticated = 18,

        [IRDescription("Card Held")]
        [AssociatedTransition(Transitions.CardEntered)]
        CardHeld = 19,

        [IRDescription("Silent Alarm")]
        [AssociatedTransition(Transitions.Alarm)]
        SilentAlarm = 20,

        [IRDescription("Ap Lock State Change")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        ApLockStateChange = 21,

        [IRDescription("Rex Activated")]
        [AssociatedTransition(Transitions.RexActivated)]
        RexActivated = 22,

        /// <summary>
        /// As with CallStateChanged, qualified entries for "card", "finger" and "code" sit beside
        /// one unqualified IntegritiSendPluginEvent entry.
        /// </summary>
        [IRDescription("Access Limited")]
        [AssociatedTransition(Transitions.CardEntered, "card")]
        [AssociatedTransition(Transitions.FingerEntered, "finger")]
        [AssociatedTransition(Transitions.CodeEntered, "code")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        AccessLimited = 23,

        [IRDescription("Pairing State Changed")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        PairingStateChanged = 24,

        [IRDescription("Switches Blocked")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        SwitchesBlocked = 25,  

        [IRDescription("Finger Entered")]
        [AssociatedTransition(Transitions.FingerEntered)]
        FingerEntered = 26,

        [IRDescription("Mob Key Entered")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        MobKeyEntered = 27,

        /// <summary>
        /// Both attributes point at DoorState and differ only in the "opened" and "closed"
        /// argument, unlike SwitchStateChanged, which uses "true" for DoorState.
        /// </summary>
        [IRDescription("Door State Changed")]
        [AssociatedTransition(Transitions.DoorState, "opened")]
        [AssociatedTransition(Transitions.DoorState, "closed")]
        DoorStateChanged = 28,

        [IRDescription("User Rejected")]
        [AssociatedTransition(Transitions.UsernameToken)]
        UserRejected = 29,

        [IRDescription("Display Touched")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        DisplayTouched = 30,

        /// <summary>
        /// Numbered 255 rather than 31, leaving a gap after DisplayTouched, so new event kinds can
        /// take values between 31 and 254 without touching this one.
        /// </summary>
        [IRDescription("Unknown")]
        [AssociatedTransition(Transitions.IntegritiSendPluginEvent)]
        Unknown = 255
    }

    /// <summary>
    /// Inherit is 0 and therefore also default(StreamCodecSelection), so an unset field of this
    /// type reads as Inherit From Parent.
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum StreamCodecSelection
    {
        [IRDescription("Inherit From Parent")]
        Inherit = 0,
        [IRDescription("H.264")]
        H264 = 1,
        [IRDescription("MPEG-4 Part 2")]
        Mpeg4 = 2,
        [IRDescription("MJPEG")]
        Mjpeg = 3
    }

    /// <summary>
    /// Member names are lowercase, so ToString on a value yields "on", "off" or "trigger", while
    /// the IRDescription labels are capitalised. The value on is 0 and is the default.
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum SwitchAction
    {
        [IRDescription("On")]
        on = 0,
        [IRDescription("Off")]
        off = 1,
        [IRDescription("Trigger")]
        trigger = 2
    }

    /// <summary>
    /// Numbering starts at 1, so default(Axis2NEndCallReason), which is 0, matches no named member.
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum Axis2NEndCallReason
    {
        [IRDescription("Normal")]
        Normal = 1,
        [IRDescription("Rejected")]
        Rejected = 2,
        [IRDescription("Busy")]
        Busy = 3
    }

    /// <summary>
    /// Undefined is 0, so an unset priority field reads as Undefined rather than Normal.
    /// </summary>
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum Axis2NCallPriority
    {
        [IRDescription("Undefined")]
        Undefined = 0,
        [IRDescription("Normal")]
        Normal = 1,
        [IRDescription("Priority")]
        Priority = 2,
        [IRDescription("Urgent")]
        Urgent = 3
    }

    #endregion


    #region 2N Plugin Description

    namespace PluginDescription
    {
        #region Command Types 
        /// <summary>
        /// Declared in the nested PluginDescription namespace, which is why the file imports
        /// Axis2NPlugin.PluginDescription. Every command is limited to
        /// DeviceType.Integriti_Intercom.
        /// </summary>
        [TypeConverter(typeof(DescriptionEnumConverter))]
        public enum Axis2NCommandType
        {
            [IRDescription("Call Intercom")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NCallIntercomCommandData))]
            CallIntercom = 1,

            [IRDescription("Call Phone Number/SIP URI")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NCallNumberCommandData))]
            CallNumber = 2,

            [IRDescription("Answer Call")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NAnswerCallCommandData))]
            AnswerCall = 3,

            [IRDescription("End Call")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NEndCallCommandData))]
            EndCall = 4,

            [IRDescription("Set Output State")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NSetOutputStateCommandData))]
            SetOutputState = 5,

            [IRDescription("Switch Control")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            [CommandDataType(typeof(Axis2NSwitchControlCommandData))]
            SwitchControl = 6,

            /// <summary>
            /// This member and AudioTest declare no CommandDataType, unlike the six commands above
            /// them.
            /// </summary>
            [IRDescription("Restart Intercom")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            RestartSystem = 7,

            [IRDescription("Audio Test")]
            [CommandSupportedDeviceTypes(DeviceType.Integriti_Intercom)]
            AudioTest = 8


        }
        #endregion
    }
    #endregion
}
