/*
 * NVR alarm codes. Every member has a display text and exactly two AssociatedTransition attributes
 * naming a Transitions value, one with a second argument of true and one without. Most members
 * give the same transition to both attributes, but MotionAlarm, CameraDisconnectAlarm and
 * SmartMotion use different ones. Several alarms share one transition, such as the six that map to
 * CameraIntelligentAnalysisBaseAlarmActivated, so a transition does not identify its alarm. Codes
 * are sparse: 2, 5 to 8, 14, 29 to 34 and 38 to 78 have no member.
 */
using System.ComponentModel;
using App.Metadata;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoNVRAlarmType
    {
        [IRDescription("Unknown Alarm")]
        [AssociatedTransition(Transitions.CameraUnknownAlarmActivated)]
        [AssociatedTransition(Transitions.CameraUnknownAlarmActivated, true)]
        UnknownAlarm = 0,

        [IRDescription("Alarm Input")]
        [AssociatedTransition(Transitions.CameraSensorAlarmActivated)]
        [AssociatedTransition(Transitions.CameraSensorAlarmActivated, true)]
        AlarmInput = 1,

        /// <summary>
        /// This is the first member whose two attributes differ. The plain one gives the minor
        /// motion transition and the one marked true gives the major one.
        /// </summary>
        [IRDescription("Motion Alarm")]
        [AssociatedTransition(Transitions.CameraMotionActivatedMinorAlarmActivated)]
        [AssociatedTransition(Transitions.CameraMotionActivatedMajorAlarmActivated, true)]
        MotionAlarm = 3,

        /// <summary>
        /// Cover, intelligent analysis, intrusion, abnormal speed, converse and wrong-way alarms
        /// all give CameraIntelligentAnalysisBaseAlarmActivated for both attributes.
        /// </summary>
        [IRDescription("Cover Alarm")]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated)]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated, true)]
        CoverAlarm = 4,

        /// <summary>
        /// The plain attribute gives video loss and the one marked true gives connection lost, so
        /// this alarm shares its plain transition with cable disconnect and abnormal video signal.
        /// </summary>
        [IRDescription("Camera Disconnect Alarm")]
        [AssociatedTransition(Transitions.CameraVideoLossAlarmActivated)]
        [AssociatedTransition(Transitions.CameraConnectionLostAlarmActivated, true)]
        CameraDisconnectAlarm = 9,

        [IRDescription("Access Illegally Alarm")]
        [AssociatedTransition(Transitions.CameraUnlawfulAccessAlarmActivated)]
        [AssociatedTransition(Transitions.CameraUnlawfulAccessAlarmActivated, true)]
        AccessIllegallyAlarm = 10,

        /// <summary>
        /// Both attributes give video loss, the same as VideoSignalAbnormal.
        /// </summary>
        [IRDescription("Cable Disconnect Alarm")]
        [AssociatedTransition(Transitions.CameraVideoLossAlarmActivated)]
        [AssociatedTransition(Transitions.CameraVideoLossAlarmActivated, true)]
        CableDisconnectAlarm = 11,

        [IRDescription("IP Conflict Alarm")]
        [AssociatedTransition(Transitions.CameraIPAddressConflictAlarmActivated)]
        [AssociatedTransition(Transitions.CameraIPAddressConflictAlarmActivated, true)]
        IPConflictAlarm = 12,

        /// <summary>
        /// Both attributes give storage failure, which DiskDisconnectionAlarm also uses.
        /// </summary>
        [IRDescription("Disk Alarm")]
        [AssociatedTransition(Transitions.CameraStorageFailureAlarmActivated)]
        [AssociatedTransition(Transitions.CameraStorageFailureAlarmActivated, true)]
        DiskAlarm = 13,

        [IRDescription("Intelligent Analysis Alarm")]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated)]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated, true)]
        IntelligentAnalysisAlarm = 15,

        [IRDescription("Intrusion")]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated)]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated, true)]
        Intrusion = 16,

        /// <summary>
        /// Single and double virtual line alarms both give the line-crossing transition.
        /// </summary>
        [IRDescription("Single Virtual Line")]
        [AssociatedTransition(Transitions.CameraLineCrossingAlarmActivated)]
        [AssociatedTransition(Transitions.CameraLineCrossingAlarmActivated, true)]
        SingleVirtualLine = 17,

        [IRDescription("Double Virtual Line")]
        [AssociatedTransition(Transitions.CameraLineCrossingAlarmActivated)]
        [AssociatedTransition(Transitions.CameraLineCrossingAlarmActivated, true)]
        DoubleVirtualLine = 18,

        /// <summary>
        /// The attribute marked true comes first here, as it also does for ObjectRemoved, Converse,
        /// IllegalParking and SmartMotion. Reflection does not promise attribute order, so the true
        /// flag, not position, tells the two apart.
        /// </summary>
        [IRDescription("Loiter")]
        [AssociatedTransition(Transitions.CameraLoiteringAlarmActivated, true)]
        [AssociatedTransition(Transitions.CameraLoiteringAlarmActivated)]
        Loiter = 19,

        [IRDescription("Multi Loiter")]
        [AssociatedTransition(Transitions.CameraLoiteringAlarmActivated)]
        [AssociatedTransition(Transitions.CameraLoiteringAlarmActivated, true)]
        MultiLoiter = 20,

        [IRDescription("Object Left")]
        [AssociatedTransition(Transitions.CameraLeftObjectAlarmActivated)]
        [AssociatedTransition(Transitions.CameraLeftObjectAlarmActivated, true)]
        ObjectLeft = 21,

        [IRDescription("Object Removed")]
        [AssociatedTransition(Transitions.CameraRemovedObjectAlarmActivated, true)]
        [AssociatedTransition(Transitions.CameraRemovedObjectAlarmActivated)]
        ObjectRemoved = 22,

        [IRDescription("Abnormal Speed")]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated)]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated, true)]
        AbnormalSpeed = 23,

        [IRDescription("Converse")]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated, true)]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated)]
        Converse = 24,

        [IRDescription("Illegal Parking")]
        [AssociatedTransition(Transitions.CameraIllegalParkingAlarmActivated, true)]
        [AssociatedTransition(Transitions.CameraIllegalParkingAlarmActivated)]
        IllegalParking = 25,

        [IRDescription("Video Signal Abnormal")]
        [AssociatedTransition(Transitions.CameraVideoLossAlarmActivated)]
        [AssociatedTransition(Transitions.CameraVideoLossAlarmActivated, true)]
        VideoSignalAbnormal = 26,

        [IRDescription("Facial Registration Alarm")]
        [AssociatedTransition(Transitions.CameraPictureTakenAlarmActivated)]
        [AssociatedTransition(Transitions.CameraPictureTakenAlarmActivated, true)]
        FacialRegistrationAlarm = 27,

        [IRDescription("Stranger Face Alarm")]
        [AssociatedTransition(Transitions.CameraStrangerRecognitionActivated)]
        [AssociatedTransition(Transitions.CameraStrangerRecognitionActivated, true)]
        StrangerFaceAlarm = 28,

        /// <summary>
        /// Temperature alarms have their own transition, shared by no other member.
        /// </summary>
        [IRDescription("Temperature Alarm")]
        [AssociatedTransition(Transitions.CameraTemperatureDetectionAlarmActivated)]
        [AssociatedTransition(Transitions.CameraTemperatureDetectionAlarmActivated, true)]
        TemperatureAlarm = 35,

        [IRDescription("Disk Disconnection Alarm")]
        [AssociatedTransition(Transitions.CameraStorageFailureAlarmActivated)]
        [AssociatedTransition(Transitions.CameraStorageFailureAlarmActivated, true)]
        DiskDisconnectionAlarm = 36,

        /// <summary>
        /// Disk full gives the storage-limit transition rather than the storage-failure one that
        /// the other disk alarms use.
        /// </summary>
        [IRDescription("Disk Full Alarm")]
        [AssociatedTransition(Transitions.CameraStorageLimitAlarmActivated)]
        [AssociatedTransition(Transitions.CameraStorageLimitAlarmActivated, true)]
        DiskFullAlarm = 37,

        /// <summary>
        /// This uses the same minor and major pair as MotionAlarm, with the true attribute listed
        /// first.
        /// </summary>
        [IRDescription("Smart Motion")]
        [AssociatedTransition(Transitions.CameraMotionActivatedMajorAlarmActivated, true)]
        [AssociatedTransition(Transitions.CameraMotionActivatedMinorAlarmActivated)]
        SmartMotion = 79,

        /// <summary>
        /// Code 80 is the highest value and comes straight after SmartMotion at 79.
        /// </summary>
        [IRDescription("Wrong Way")]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated)]
        [AssociatedTransition(Transitions.CameraIntelligentAnalysisBaseAlarmActivated, true)]
        WrongWay = 80
    }
}
