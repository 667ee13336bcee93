using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// A playback command for a viewer (IAdvancedCCTVPlaybackControl), with the time to go to.
    /// </summary>
    public class AdvancedCCTVPlaybackControlRequest
    {
        public AdvancedCCTVPlaybackControlRequest()
        {
        }

        public PlaybackCommand PlaybackCommand { get; set; }

        public DateTime SpecificTime { get; set; }

        /// <summary>
        /// The playback speed, 1 for normal speed.
        /// </summary>
        public double Speed { get; set; } = 1;

        // Name that plugins use for the same value.
        public DateTime SetTime { get => SpecificTime; set => SpecificTime = value; }
        public double PlaySpeed { get => Speed; set => Speed = value; }
    }

    /// <summary>
    /// A PTZ command for a camera (IAdvancedCCTVPtzControl): a movement that starts or stops, or a
    /// preset or tour to go to.
    /// </summary>
    public class AdvancedCCTVPtzControlRequest
    {
        public AdvancedCCTVPtzControlRequest()
        {
        }

        public AdvancedCCTVPtzControlRequest(DeviceInfo deviceInfo, PtzCommand command, bool startMovement)
        {
            DeviceInfo = deviceInfo;
            PtzCommand = command;
            StartMovement = startMovement;
        }

        /// <summary>
        /// Goes to the preset, or with isTour true, starts the tour, named by presetIdentifier.
        /// </summary>
        public AdvancedCCTVPtzControlRequest(DeviceInfo deviceInfo, string presetIdentifier, bool isTour = false)
        {
            DeviceInfo = deviceInfo;
            PtzCommand = isTour ? PtzCommand.Tour : PtzCommand.Presets;
            PresetIdentifier = presetIdentifier;
            StartMovement = true;
        }

        public DeviceInfo DeviceInfo { get; set; }
        public PtzCommand PtzCommand { get; set; }
        public bool StartMovement { get; set; }
        public string PresetIdentifier { get; set; }
        public int Speed { get; set; }

        // Absolute position (PtzCommand.Absolute).
        public int Pan { get; set; }
        public int Tilt { get; set; }
        public int Zoom { get; set; }

        // Names that plugins and hosts use for the same values.
        public DeviceInfo Device { get => DeviceInfo; set => DeviceInfo = value; }
        public PtzCommand Command { get => PtzCommand; set => PtzCommand = value; }
        public bool Start { get => StartMovement; set => StartMovement = value; }
        public bool PtzActive { get => StartMovement; set => StartMovement = value; }
        public string Parameter1 { get => PresetIdentifier; set => PresetIdentifier = value; }
        public int FocusSpeed() => Speed;
        public int PanSpeed() => Speed;
        public int TiltSpeed() => Speed;
        public int ZoomSpeed() => Speed;
        // The camera plug-in (068): the camera, the direction (digital PTZ's argument) and the
        // tilt and zoom speeds, which are the one speed as above.
        public DeviceInfo Source { get => DeviceInfo; set => DeviceInfo = value; }
        public bool Forward { get => StartMovement; set => StartMovement = value; }
        public int PlusSpeed { get => Speed; set => Speed = value; }
        public int PlusSpeed2 { get => Speed; set => Speed = value; }
    }

    /// <summary>
    /// Asks a plugin (IExportCCTVFootage) for the footage of a camera between two times.
    /// </summary>
    public class ExportCCTVFootageRequest
    {
        public ExportCCTVFootageRequest()
        {
        }

        public ExportCCTVFootageRequest(ExportCommand exportCommand, DeviceInfo cameraDeviceInfo, DateTimeOffset startTime, DateTimeOffset endTime)
        {
            ExportCommand = exportCommand;
            CameraDeviceInfo = cameraDeviceInfo;
            StartTime = startTime;
            EndTime = endTime;
        }

        public ExportCommand ExportCommand { get; set; }
        public DeviceInfo CameraDeviceInfo { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }

        // Names that plugins use for the same values.
        public ExportCommand Command { get => ExportCommand; set => ExportCommand = value; }
        public DeviceInfo DeviceInfo { get => CameraDeviceInfo; set => CameraDeviceInfo = value; }
    }

    public class ExportCCTVFootageResult
    {
        public ExportCCTVFootageResult()
        {
        }

        public byte[] ExportData { get; set; }

        /// <summary>
        /// The format of ExportData as a file extension, e.g. ".mp4".
        /// </summary>
        public string FileExtension { get; set; }

        // Names that plugins use for the same values.
        public byte[] VideoData { get => ExportData; set => ExportData = value; }
        public string VideoFormat { get => FileExtension; set => FileExtension = value; }
    }

    /// <summary>
    /// Asks a plugin (ISpecifyRecordingAvailability) which recordings a camera holds between two times.
    /// </summary>
    public class GetAvailableRecordingsRequest
    {
        public GetAvailableRecordingsRequest()
        {
        }

        public DeviceInfo DeviceInfo { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public RecordingType RecordingType { get; set; }
    }

    public class PtzPresetDetails
    {
        public PtzPresetDetails()
        {
        }

        public PtzPresetDetails(string identifier, string name)
        {
            Identifier = identifier;
            Name = name;
        }

        public string Identifier { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// False for a preset slot that holds no position yet; a listed preset counts as set.
        /// </summary>
        public bool IsConfigured { get; set; } = true;
    }

    /// <summary>
    /// What a viewer of one device can do; the client enables its controls from this.
    /// </summary>
    public class DeviceCapabilities
    {
        public DeviceCapabilities()
        {
        }

        public AudioCommand SupportedAudioCommands { get; set; }
        public ExportCommand SupportedExportCommands { get; set; }
        public PlaybackCommand SupportedPlaybackCommands { get; set; }
        public PtzCommand SupportedPtzCommands { get; set; }
        public List<double> SupportedPlaySpeeds { get; set; } = new List<double>();
        public List<PtzPresetDetails> PtzPresets { get; set; } = new List<PtzPresetDetails>();
        public List<PtzPresetDetails> PtzTours { get; set; } = new List<PtzPresetDetails>();
        public List<StreamingProfileDetails> StreamingProfiles { get; set; } = new List<StreamingProfileDetails>();
        public bool SupportsPhysicalPtz { get; set; }
        public bool DigitalPtzSupported { get; set; }
        /// <summary>
        /// The profile the client selects first; null lets it take the first of StreamingProfiles.
        /// </summary>
        public StreamingProfileDetails DefaultStreamingProfile { get; set; }

        // Names that plugins use for the same values.
        public AudioCommand AudioCommands { get => SupportedAudioCommands; set => SupportedAudioCommands = value; }
        public AudioCommand AudioCommandsSupported { get => SupportedAudioCommands; set => SupportedAudioCommands = value; }
        public ExportCommand ExportCommands { get => SupportedExportCommands; set => SupportedExportCommands = value; }
        public ExportCommand ExportCommandsSupported { get => SupportedExportCommands; set => SupportedExportCommands = value; }
        public PlaybackCommand PlaybackCommands { get => SupportedPlaybackCommands; set => SupportedPlaybackCommands = value; }
        public PlaybackCommand PlaybackCommandsSupported { get => SupportedPlaybackCommands; set => SupportedPlaybackCommands = value; }
        public PtzCommand PtzCommands { get => SupportedPtzCommands; set => SupportedPtzCommands = value; }
        public PtzCommand PtzCommandsSupported { get => SupportedPtzCommands; set => SupportedPtzCommands = value; }
        public List<double> PlaybackSpeedOptions { get => SupportedPlaySpeeds; set => SupportedPlaySpeeds = value; }
        public List<PtzPresetDetails> PtzPresetDetails_Read { get => PtzPresets; set => PtzPresets = value; }
        public List<double> PlaybackSpeedsSupported_read { get => SupportedPlaySpeeds; set => SupportedPlaySpeeds = value; }
        // The presets a viewer can store (PtzCommand.AddOrUpdatePreset).
        public List<PtzPresetDetails> PtzPresetDetails_Write { get; set; } = new List<PtzPresetDetails>();
        public List<PtzPresetDetails> AvailableTours { get => PtzTours; set => PtzTours = value; }
        public bool PtzControlEnabled { get => SupportsPhysicalPtz; set => SupportsPhysicalPtz = value; }

        /// <summary>
        /// The capabilities a viewer of the given connection type has before its plugin says more:
        /// physical PTZ if the connection takes PTZ commands, nothing else.
        /// </summary>
        public static DeviceCapabilities GetDefaultDeviceCapabilities(Type deviceConnectionType)
        {
            return new DeviceCapabilities
            {
                SupportsPhysicalPtz = deviceConnectionType != null &&
                    (typeof(ICCTVPtzControl).IsAssignableFrom(deviceConnectionType) || typeof(IAdvancedCCTVPtzControl).IsAssignableFrom(deviceConnectionType)),
            };
        }
    }

    /// <summary>
    /// An action the controller asks an integrated device to carry out (IControllerActionInvoker).
    /// </summary>
    public class IntegratedDeviceControllerAction
    {
        public IntegratedDeviceControllerAction()
        {
        }

        public IntegratedDeviceControllerActionType ActionType { get; set; }

        /// <summary>
        /// The Integriti id of the device the action is for.
        /// </summary>
        public Guid DeviceID { get; set; }

        /// <summary>
        /// How long a timed action lasts; zero for an untimed one.
        /// </summary>
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// The entities (natural keys) the action is for.
        /// </summary>
        public List<long> SubscribedIndexes { get; set; } = new List<long>();

        /// <summary>
        /// For each subscribed entity the device sync has a flag for: whether the action is skipped there.
        /// </summary>
        public Dictionary<long, bool> SkipActions { get; set; } = new Dictionary<long, bool>();

        /// <summary>
        /// The action's entities by natural key, each with the id the third-party system knows it by.
        /// </summary>
        public Dictionary<long, ControllerActionEntityInfo> InternalControllerActionInfo { get; set; } = new Dictionary<long, ControllerActionEntityInfo>();

        public string ToDescriptionString()
        {
            return Duration > TimeSpan.Zero ? $"{ActionType} ({Duration.TotalSeconds}s)" : ActionType.ToString();
        }
    }

    /// <summary>
    /// One entity of a controller action, as the third-party system knows it.
    /// </summary>
    public class ControllerActionEntityInfo
    {
        public long EntityId { get; set; }

        /// <summary>
        /// The third-party id the entity is linked to (its ThirdPartyEntityId).
        /// </summary>
        public string ControllerLinkID { get; set; }
    }

    /// <summary>
    /// The Integriti controller that stands for a third-party system, and that system's device.
    /// </summary>
    public class IntegratedDeviceControllerLink
    {
        public DeviceInfo Device { get; set; }

        public IntegratedDeviceControllerInfo DeviceController { get; set; }
    }

    public class IntegratedDeviceControllerInfo
    {
        /// <summary>
        /// The Integriti controller id.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// A door action (lock, unlock, timed unlock, ...) on the doors of a third-party controller.
    /// </summary>
    public class IntegratedDeviceControllerDoorAction : IntegratedDeviceControllerAction
    {
        public IntegratedDeviceControllerLink DeviceController { get; set; }

        // Names the lock plug-ins use for the same values.
        public IntegratedDeviceControllerActionType Action { get => ActionType; set => ActionType = value; }
        public TimeSpan DoorActionLength { get => Duration; set => Duration = value; }
        public List<long> DeviceIds { get => SubscribedIndexes; set => SubscribedIndexes = value; }
    }
}
