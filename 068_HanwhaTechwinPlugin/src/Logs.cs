/*
 * Data shapes that Newtonsoft.Json fills from device replies: a collection of system log entries,
 * plus per-POS, per-channel, system and RAID event status records. Log entries keep the raw JSON
 * strings and turn them into a DateTime or SystemLogType only when read, with a fallback value
 * when that fails. Event records use nullable flags, so a flag missing from the JSON stays null
 * and is not read as false. Two of the classes mark Json.NET errors as handled, so a bad value is
 * skipped and the rest of the object still loads.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Runtime.Serialization;

namespace HanwhaTechwinPlugin
{
   public class SystemLogCollection
   {
      public SystemLogCollection()
      {
      }

      private List<SystemLog> _log = new List<SystemLog>();
      /// <summary>
      /// The list starts empty, so JSON without this key leaves an empty list rather than null.
      /// </summary>
      public List<SystemLog> SystemLog { get { return _log; } set { _log = value; } }
   }

   public class SystemLog
   {
      public SystemLog()
      {
      }

      private string _dateString;
      /// <summary>
      /// Kept as a raw string so a date format the parser rejects does not fail deserialization;
      /// Date interprets it later.
      /// </summary>
      [JsonProperty(PropertyName = "Date")]
      public string DateString { get { return _dateString; } set { _dateString = value; } }
      /// <summary>
      /// Parsed on every read with DateTime.TryParse under the current culture; null or unparseable
      /// text gives DateTime.MinValue, which callers can test for.
      /// </summary>
      [JsonIgnore]
      public DateTime Date
      { get { DateTime dateTime; if (!DateTime.TryParse(DateString, out dateTime)) { return DateTime.MinValue; } return dateTime; } }
      private string _eventString;
      [JsonProperty(PropertyName = "Type")]
      public string EventTypeString { get { return _eventString; } set { _eventString = value; } }
      /// <summary>
      /// Enum.TryParse is case-sensitive here, so a null string, an unmatched name or a differently
      /// cased name gives SystemLogType.Unknown; a numeric string parses even if no member has that
      /// value.
      /// </summary>
      [JsonIgnore]
      public SystemLogType EventType
      { get { SystemLogType systemLogType; if (!Enum.TryParse(EventTypeString, out systemLogType)) { return SystemLogType.Unknown; } return systemLogType; } }

      private string _description;

      public string Description { get { return _description; } set { _description = value; } }
   }

   public class POSEventDetails
   {
      public POSEventDetails()
      {

      }
      public int POS { get; set; }

      public bool KeywordMatch { get; set; }
   }

   public class ChannelEventDetails
   {
      public ChannelEventDetails()
      {

      }
      public int Channel { get; set; }

      /// <summary>
      /// Null means the device left this flag out, which is different from a reported false.
      /// </summary>
      public bool? MotionDetection { get; set; }
      public bool? FaceDetection { get; set; }

      /// <summary>
      /// Created at construction so that, when the reply lacks this key, reading the nested flags
      /// does not hit a null object.
      /// </summary>
      public VideoAnalyticsEventStatus VideoAnalytics { get; set; } = new VideoAnalyticsEventStatus();
      public AudioAnalyticsEventStatus AudioAnalytics { get; set; } = new AudioAnalyticsEventStatus();

      public bool? VideoLoss { get; set; }
      public bool? Tampering { get; set; }
      public bool? AudioDetection { get; set; }
      public bool? NetworkAlarmInput { get; set; }
      public bool? Tracking { get; set; }
      public bool? RecordingStatus { get; set; }
      public bool? PriorityRecordingStatus { get; set; }
      public bool? PTZMotion { get; set; }
      public bool? UserInput { get; set; }
      public bool? NetworkCameraConnect { get; set; }
      public bool? AMDStart { get; set; }
      public bool? LowFps { get; set; }
      public bool? DefocusDetection { get; set; }
      public bool? FogDetection { get; set; }
      public bool? SDFormat { get; set; }
      public bool? SDFail { get; set; }
      public bool? SDFull { get; set; }
      public bool? SDInsert { get; set; }
      public bool? USBWifiConnect { get; set; }
      public bool? QueueEvent { get; set; }
      public bool? ShockDetection { get; set; }
      public bool? TemperatureChangeDetection { get; set; }
      public bool? Connected { get; set; }

      /// <summary>
      /// Json.NET calls this when a member of this object fails to deserialize, for example a
      /// non-boolean value in a flag.
      /// </summary>
      [OnError]
      internal void OnError(StreamingContext context, ErrorContext errorContext)
      {
         // Marking the error handled skips the failing member, which keeps its default, and lets
         // the rest of the object load instead of throwing.
         errorContext.Handled = true;
      }
   }

   public class VideoAnalyticsEventStatus
   {
      public VideoAnalyticsEventStatus()
      {

      }
      public bool? Passing { get; set; }
      public bool? Entering { get; set; }
      public bool? Exiting { get; set; }
      public bool? Appearing { get; set; }
      public bool? Disappearing { get; set; }

      /// <summary>
      /// Does the same job for the nested video analytics flags.
      /// </summary>
      [OnError]
      internal void OnError(StreamingContext context, ErrorContext errorContext)
      {
         errorContext.Handled = true;
      }
   }

   public class AudioAnalyticsEventStatus
   {
      public AudioAnalyticsEventStatus()
      {

      }
      /// <summary>
      /// Unlike VideoAnalyticsEventStatus, this class has no OnError handler of its own.
      /// </summary>
      public bool? Scream { get; set; }
      public bool? Gunshot { get; set; }
      public bool? Explosion { get; set; }
      public bool? GlassBreak { get; set; }
   }

   public class SystemEventDetails
   {
      public SystemEventDetails()
      {

      }

      /// <summary>
      /// Each flag stays null unless the reply sets it, so a partial system event reply fills only
      /// the flags it names.
      /// </summary>
      public bool? CPUFanError { get; set; }
      public bool? FrameFanError { get; set; }
      public bool? LeftFanError { get; set; }
      public bool? RightFanError { get; set; }
      public bool? PowerOn { get; set; }
      public bool? PowerReboot { get; set; }
      public bool? ConfigChange { get; set; }
      public bool? Backup { get; set; }
      public bool? FWUpdate { get; set; }
      public bool? FactoryReset { get; set; }
      public bool? HDDFull { get; set; }
      public bool? HDDFail { get; set; }
      public bool? HDDNone { get; set; }
      public bool? Recording { get; set; }
      public bool? TimeChange { get; set; }
      public bool? InternalHDDErase { get; set; }
      public bool? AdminLogin { get; set; }
      public bool? RecordFiltering { get; set; }
      public bool? NetCamTrafficOverFlow { get; set; }
      public bool? RecordingError { get; set; }
      public bool? OverwriteDecoding { get; set; }
      public bool? EndofFrame { get; set; }
      public bool? ISCSIDisconnect { get; set; }
      public bool? BeingUpdate { get; set; }
      public bool? BatteryFail { get; set; }
      public bool? RecordFrameDrop { get; set; }
      public bool? DualSMPSFail { get; set; }
      public bool? USBHDDConnect { get; set; }
      public bool? DSPDisplayStart { get; set; }
      public bool? DSPVASystemStart { get; set; }
      public bool? AMDLoadFail { get; set; }
      public bool? RAIDDeviceAdd { get; set; }
      public bool? RAIDRecordRestriction { get; set; }
      public bool? AlarmReset { get; set; }
      public bool? NewFWAvailable { get; set; }
      public bool? PasswordChange { get; set; }
      public bool? ConfigRestore { get; set; }
      public bool? EmergencyTrigger { get; set; }
      public bool? InternalHDDWarmup { get; set; }
      public bool? GSensorEvent { get; set; }
      public bool? GPSDisconnect { get; set; }
      public bool? WiFiSignalChanged { get; set; }
   }

   public class RAIDEventStatusDetails
   {
      public RAIDEventStatusDetails()
      {

      }

      /// <summary>
      /// Nullable like the flags, so a reply without a RAID number leaves it null rather than 0.
      /// </summary>
      public int? RAID { get; set; }
      public bool? RAIDEnable { get; set; }
      public bool? RAIDSetup { get; set; }
      public bool? RAIDBuilding { get; set; }
      public bool? RAIDBuildCancel { get; set; }
      public bool? RAIDBuildFail { get; set; }
      public bool? RAIDDegrade { get; set; }
      public bool? RAIDRebuildStart { get; set; }
      public bool? RAIDFail { get; set; }
      public bool? RAIDRebuildFail { get; set; }
   }
}
