using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Integration.Util;
using IXLAVO.Util.Translation;

namespace IxdalinPlugin
{
    /// <summary>
    /// What a recorder stores: the connection details the default editor edits, and the event types
    /// the VMS server offered at the last device refresh.
    /// </summary>
    public class IxdalinRecorderData
    {
        public RecorderConnectionDetails DeviceConfigurationAttributes { get; set; } = new RecorderConnectionDetails();

        public List<string> EventTypes { get; set; } = new List<string>();

        /// <summary>The stored fields that only the plug-in writes, which the default editor leaves alone.</summary>
        public IEnumerable<string> RetrieveSerializedConfigurationAttributes()
        {
            return new[] { nameof(EventTypes) };
        }

        public void SaveChangesToRecorderAttributes(RecorderConnectionDetails connectionDetails)
        {
            DeviceConfigurationAttributes = connectionDetails;
        }
    }

    /// <summary>The recorder's settings: the VMS server and its login, the events to report, and the viewer's and export's options.</summary>
    public class RecorderConnectionDetails
    {
        [IRCategory("Connection")]
        [IRDisplayName("Server Address")]
        [IRDescription("The host name or IP address of the VMS server.")]
        public string ServerAddress { get; set; }

        [IRCategory("Connection")]
        [IRDisplayName("Replay Port")]
        [IRDescription("The port of the VMS server's remote server API.")]
        public int ReplayPort { get; set; }

        [IRCategory("Connection")]
        [IRDisplayName("Username")]
        public string Username { get; set; }

        [IRCategory("Connection")]
        [IRDisplayName("Password")]
        [PasswordPropertyText(true)]
        public string Password { get; set; }

        [IRCategory("Events")]
        [IRDisplayName("Event Types")]
        [IRDescription("The VMS event types to report, separated by commas.")]
        public string Event_Types { get; set; }

        [IRCategory("Video")]
        [IRDisplayName("Playback Host")]
        [IRDescription("The address of the device that plays back recorded video, when it is not the server.")]
        public string PlaybackHost { get; set; }

        [IRCategory("Video")]
        [IRDisplayName("Camera Label")]
        public string CameraLabel { get; set; }

        [IRCategory("Video")]
        [IRDisplayName("Show VCA Overlay")]
        public bool ShowVcaOverlay { get; set; }

        [IRCategory("Video")]
        [IRDisplayName("Export Video Format")]
        public ExportVideoFormat VideoFormat { get; set; } = ExportVideoFormat.Mov;

        [IRCategory("Logging")]
        [IRDisplayName("Log Verbosity")]
        public LogVerbosity LogVerbosity { get; set; } = LogVerbosity.Warning;

        /// <summary>Settings for the default editor (e.g. the fields it leaves alone), not stored.</summary>
        [XmlIgnore]
        [Browsable(false)]
        public Dictionary<string, object> EditorSettings { get; } = new Dictionary<string, object>();

        public void AddSetting(string name, object value)
        {
            EditorSettings[name] = value;
        }
    }

    /// <summary>
    /// A camera's video input on a recorder: the VMS server, the camera and the input number. Its
    /// text is the key of the camera in the persisted connection's device map.
    /// </summary>
    public class IxdalinInstanceId
    {
        public IxdalinInstanceId()
        {
        }

        public IxdalinInstanceId(Guid serverId, Guid deviceId, int input)
        {
            ServerId = serverId;
            DeviceId = deviceId;
            Input = input;
        }

        public Guid ServerId { get; set; }
        public Guid DeviceId { get; set; }
        public int Input { get; set; }

        public override string ToString() => $"{ServerId}:{DeviceId}:{Input}";
    }

    /// <summary>A camera's settings: where its video comes from and how the viewer finds its recordings.</summary>
    public class IxdalinCameraAttributes
    {
        [IRDisplayName("Network Address")]
        public string NetworkAddress { get; set; }

        [IRDisplayName("Video Input")]
        public int LogicalNumber { get; set; }

        [Browsable(false)]
        public int RecorderLogicalNumber { get; set; }

        [Browsable(false)]
        public string ProgId { get; set; }

        [IRDisplayName("Model")]
        public string Model { get; set; }

        [IRCategory("Playback")]
        [IRDisplayName("Playback Host")]
        public string PlaybackHost { get; set; }

        [IRCategory("Playback")]
        [IRDisplayName("Playback Username")]
        public string PlaybackUsername { get; set; }

        [IRCategory("Playback")]
        [IRDisplayName("Playback Password")]
        [PasswordPropertyText(true)]
        public string PlaybackPassword { get; set; }

        [IRCategory("Playback")]
        [IRDisplayName("Track ID")]
        [IRDescription("The recording track to play back; 0 finds it from the video input.")]
        public int TrackId { get; set; }
    }

    /// <summary>The transitions the persisted connection sends (IxdalinPersistedConnection: events and alarms).</summary>
    public static class IxdalinSDKData
    {
        public static List<IXLAVO.Integriti.Integration.Interface.Transitions> SDKTransitions => new List<IXLAVO.Integriti.Integration.Interface.Transitions>
        {
            IXLAVO.Integriti.Integration.Interface.Transitions.OnDeviceStatusChanged,
            IXLAVO.Integriti.Integration.Interface.Transitions.OnText1,
            IXLAVO.Integriti.Integration.Interface.Transitions.OnRaw,
        };
    }
}
