#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using PluginSupport;
using IXLAVO.Integration.Util;
using System.ComponentModel;
using Newtonsoft.Json;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace HanwhaTechwinPlugin
{
    /// <summary>
    /// Unknown comes first, so it is the value 0 and also what an unset field holds; the same is
    /// true of every enum here whose first member is Unknown.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum AudioSource
    {
        Unknown,
        Mic,
        ExternalMic,
        LineIn
    }

    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum BitrateControlType
    {
        Unknown,
        CBR,
        VBR
    }

    /// <summary>
    /// Members without an explicit value count up by one from the previous member. MotionDetection
    /// = 1 makes FaceDetection 2, and so on up to UserInput at 16, so the explicit 17 and 34 agree
    /// with that count. Inserting a member before NetworkCameraConnect would push UserInput to 17,
    /// and two members would then share a value, which C# accepts without any error.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum CameraEventType
    {
        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CheckpointAutoOther)]
        [IRDescription("Unknown")]
        Unknown = 0,
        
        /// <summary>
        /// MotionDetection, NetworkCameraConnect and Connected each list a pair of transitions that
        /// are told apart by a true or false flag. All other members list one transition with no
        /// flag.
        /// </summary>
        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraFault, true)]
        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraClear, false)]
        [IRDescription("Motion Detection")]
        MotionDetection = 1,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraFaceDetect)]
        [IRDescription("Face Detection")]
        FaceDetection,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraSignalLoss)]
        [IRDescription("Video Loss")]
        VideoLoss,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraTamper)]
        [IRDescription("Tampering")]
        Tampering,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraStart)]
        [IRDescription("Audio Detection")]
        AudioDetection,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraFaultCleared)]
        [IRDescription("Passing")]
        Passing,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraEnter)]
        [IRDescription("Entering")]
        Entering,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraExit)]
        [IRDescription("Exiting")]
        Exiting,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraAppear)]
        [IRDescription("Appearing")]
        Appearing,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraDisappear)]
        [IRDescription("Disappearing")]
        Disappearing,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraAlarm)]
        [IRDescription("Network Alarm Input")]
        NetworkAlarmInput,

        /// <summary>
        /// CheckpointAutoOther is shared by Unknown, Tracking, UserInput, AMD, USBWIFIConnect and
        /// QueueEvent, and CameraStartRecord and CameraTamper are each shared by two members. A
        /// transition therefore cannot be traced back to one event kind.
        /// </summary>
        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CheckpointAutoOther)]
        [IRDescription("Tracking")]
        Tracking,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraStartRecord)]
        [IRDescription("Recording Status")]
        RecordingStatus,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraStartRecord)]
        [IRDescription("Priority Recording Status")]
        PriorityRecordingStatus,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraMotion)]
        [IRDescription("PTZ Motion")]
        PTZMotion,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CheckpointAutoOther)]
        [IRDescription("User Input")]
        UserInput,

        /// <summary>
        /// Fixed at 17, which is the value it would get anyway after UserInput at 16.
        /// </summary>
        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.Camera_Connected, true)]
        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.Camera_Camera_Disconnected, false)]
        [IRDescription("Network Camera Connect")]
        NetworkCameraConnect = 17,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CheckpointAutoOther)]
        [IRDescription("AMD")]
        AMD,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraLowFPS)]
        [IRDescription("Low FPS")]
        LowFps,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraDefocusDetection)]
        [IRDescription("Defocus Detection")]
        DefocusDetection,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraFogDetection)]
        [IRDescription("Fog Detection")]
        FogDetection,

        /// <summary>
        /// SDFormat through SDInsert, values 22 to 25, all share CameraSdCard, so these four events
        /// cannot be told apart by their transition alone.
        /// </summary>
        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraSdCard)]
        [IRDescription("SD Format")]
        SDFormat,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraSdCard)]
        [IRDescription("SD Fail")]
        SDFail,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraSdCard)]
        [IRDescription("SD Full")]
        SDFull,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraSdCard)]
        [IRDescription("SD Insert")]
        SDInsert,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraAudioStreamChange)]
        [IRDescription("Scream")]
        Scream,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraAudioGunshot)]
        [IRDescription("Gunshot")]
        Gunshot,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraAudioExplosion)]
        [IRDescription("Explosion")]
        Explosion,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraAudioGlassBreak)]
        [IRDescription("Glass Break")]
        GlassBreak,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CheckpointAutoOther)]
        [IRDescription("USB WiFi Connect")]
        USBWIFIConnect,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CheckpointAutoOther)]
        [IRDescription("Queue Event")]
        QueueEvent,
        
        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.CameraTamper)]
        [IRDescription("Shock Detection")]
        ShockDetection,

        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.LockStatus)]
        [IRDescription("Temperature Change Detection")]
        TemperatureChangeDetection,

        /// <summary>
        /// Lists the same two transitions as NetworkCameraConnect with the same flags, but in the
        /// opposite order. Its value 34 is what counting on from TemperatureChangeDetection at 33
        /// would give.
        /// </summary>
        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.Camera_Camera_Disconnected, false)]
        [AssociatedTransition(IXLAVO.Integriti.Integration.Interface.Transitions.Camera_Connected, true)]
        [IRDescription("Connected")]
        Connected = 34
    }

    /// <summary>
    /// Every member has an explicit value from 0 to 6, so reordering the list leaves the numbers
    /// unchanged. Success is 0 and is therefore also the default.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum CameraStatus
    {
        [IRDescription("Success")]
        Success = 0,

        [IRDescription("Connect Failed")]
        ConnectFail = 1,

        [IRDescription("Authorisation Failed")]
        AuthFail = 2,

        [IRDescription("Max User Limit")]
        MaxUserLimit = 3,

        [IRDescription("Invalid Video Format")]
        InvalidVideoFormat = 4,
        
        [IRDescription("Acc Block")]
        AccBlock = 5,

        [IRDescription("Disconnected")]
        Disconnected = 6
    }

    /// <summary>
    /// There is no Unknown member, so Start, at 0, is the default.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum ControlType
    {
        Start,
        Stop
    }

    /// <summary>
    /// Unknown is last here, with value 4, so an unset EncodingType holds H264 rather than Unknown.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum EncodingType
    {
        H264,
        H265,
        MJPEG,
        MPEG4,
        Unknown
    }

    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum EntropyCoding
    {
        Unknown,
        CAVLC,
        CABAC
    }

    /// <summary>
    /// Values are implicit from Unknown at 0 and do not match CameraEventType for the same names.
    /// MotionDetection is 8 here but 1 there, so a numeric cast between the two enums lands on a
    /// different member. No transitions are attached, only display texts.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum EventType
    {
        [IRDescription("Unknown")]
        Unknown,
        [IRDescription("Video Analysis")]
        VideoAnalysis,
        [IRDescription("Passing")]
        Passing,
        [IRDescription("Entering")]
        Entering,
        [IRDescription("Exiting")]
        Exiting,
        [IRDescription("Appearing")]
        Appearing,
        [IRDescription("Disappearing")]
        Disappearing,
        [IRDescription("Scheduled Event")]
        ScheduledEvent,
        [IRDescription("Motion Detection")]
        MotionDetection,
        [IRDescription("Network Disconnect")]
        NetworkDisconnect,
        [IRDescription("Face Detection")]
        FaceDetection,
        [IRDescription("Tampering Detection")]
        TamperingDetection,
        [IRDescription("Alarm Output")]
        AlarmOutput,
        [IRDescription("Alarm Input")]
        AlarmInput,
        [IRDescription("Audio Detection")]
        AudioDetection,
        [IRDescription("Go To Preset")]
        GotoPreset,
        [IRDescription("Aux")]
        Aux,
        [IRDescription("Video Loss")]
        Videoloss,
        [IRDescription("Tracking")]
        Tracking,
        [IRDescription("Open SDK")]
        OpenSDK,
        [IRDescription("PTZ Motion")]
        PTZMotion,
        [IRDescription("User Input")]
        UserInput,
        [IRDescription("Alarm Detect")]
        AlarmDetect,
        [IRDescription("Scene Change")]
        SceneChange,
        [IRDescription("Camera Alarm")]
        CameraAlarm,
        [IRDescription("Camera Appear/Disappear")]
        CameraAppearDisappear,
        [IRDescription("Video Loss release")]
        VideoLossRelease,
        [IRDescription("AMD Start")]
        AMDStart,
        [IRDescription("AMD Stop")]
        AMDStop,
        [IRDescription("Tamper Mask")]
        TamperMask,
        [IRDescription("Tamper Rotate")]
        TamperRotate,
        [IRDescription("Tamper Image")]
        TamperImage,
        [IRDescription("Low FPS Start")]
        LowFpsStart,
        [IRDescription("Low FPS End")]
        LowFpsEnd,
        [IRDescription("Defocus Detection")]
        DefocusDetection,
        [IRDescription("Tracking Start")]
        TrackingStart,
        [IRDescription("Tracking End")]
        TrackingEnd,
        [IRDescription("Fog Detection")]
        FogDetection,
        [IRDescription("Audio Analysis")]
        AudioAnalysis,
        [IRDescription("Queue Event")]
        QueueEvent,
    }

    /// <summary>
    /// Near is 0, so an unset value means Near, not Stop.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum FocusControlType
    {
        Near,
        Far,
        Stop
    }

    /// <summary>
    /// Profile numbers differ from H265Profile: Main is 2 here and 1 there, so only the names line
    /// up between the two enums.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum H264Profile
    {
        Unknown,
        BaseLine,
        Main,
        High
    }

    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum H265Profile
    {
        Unknown,
        Main,
        Main10,
        MainStillPicture
    }

    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum HanwhaDeviceType
    {
        Unknown,
        NWC,
        NVR,
        DVR,
        Encoder,
        Decoder,
        Hybrid
    }

    /// <summary>
    /// Open is 0, so an unset BrarozoControlType defaults to Open rather than Stop.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum BrarozoControlType
    {
        Open,
        Close,
        Stop
    }

    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum LiveMode
    {
        Unknown,
        Auto,
        Manual,
        Record
    }

    /// <summary>
    /// Unknown at 0 keeps an unset mode from reading as Start, which is 1.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum ManualRecordingMode
    {
        Unknown,
        Start,
        Stop
    }

    /// <summary>
    /// Live is 0 and is therefore the default.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum MediaType
    {
        Live,
        Search,
        Backup
    }

    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum PriorityType
    {
        Unknown,
        FrameRate,
        CompressionLevel,
        BitRate
    }

    /// <summary>
    /// Shares several names with RecordingType but not their numbers. For example, MotionDetection
    /// is 5 here and 6 in RecordingType, so only the names, not the values, line up.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum RecordOverlap
    {
        Unknown,
        AudioDetection,
        VideoAnalysis,
        AlarmInput,
        Normal,
        MotionDetection,
        Manual,
        DefocusDetection,
        Tracking,
        FogDetection,
        AudioAnalysis,
        EmergencyTrigger,
        GSensorEvent
    }

    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum RecordedVideoFileType
    {
        Unknown,
        STW,
        AVI
    }

    /// <summary>
    /// Values run implicitly from Unknown at 0 to TemperatureChangeDetection at 23. Renaming a
    /// member changes its ToString text, even though its number stays the same.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum RecordingType
    {
        Unknown,
        All,
        Normal,
        Event,
        AlarmInput,
        VideoAnalysis,
        MotionDetection,
        NetworkDisconnet,
        FaceDetection,
        TamperingDetection,
        AudioDetection,
        Tracking,
        Manual,
        UserInput,
        DefocusDetection,
        FogDetection,
        AudioAnalysis,
        QueueEvent,
        Videoloss,
        EmergencyTrigger,
        InternallHDDWarmup,
        GSensorEvent,
        ShockDetection,
        TemperatureChangeDetection
    }

    /// <summary>
    /// There is no Unknown member, so deviceinfo, at 0, is the default. Each member's ToString text
    /// is its lowercase name exactly as written.
    /// </summary>
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum SubMenuTypes
    {
        deviceinfo,
        cameraregister,
        videosource,
        videoprofile,
        videoprofilepolicy,
        sessionkey,
        streamuri,
        storage,
        general,
        calendarsearch,
        timeline,
        overlapped,
        continuous,
        preset,
        tour,
        stop,
        home,
        systemlog,
        eventlog,
        eventstatus
    }
}
