using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// A recorder's stored attributes; the default editor edits only its Details.
    /// </summary>
    public class IRVideoRecorderData
    {
        public RecorderConnectionDetails Details { get; set; } = new RecorderConnectionDetails();
    }

    /// <summary>
    /// The recorder's address ("host" or "host:port" of its web interface), login and PTZ speed.
    /// </summary>
    public class RecorderConnectionDetails : ServerConnectionDetailsBase
    {
        [Display(GroupName = "PTZ Control/")]
        [IRCategory("PTZ Control")]
        [IRDisplayName("PTZ Speed")]
        [IRDescription("The speed of the PTZ operations of the recorder's cameras.")]
        public int PtzSpeed { get; set; }
    }

    /// <summary>
    /// A camera's stored attributes: the streams, PTZ support, presets and tours the last refresh
    /// read from the recorder, and the stream to view.
    /// </summary>
    public class CameraConnectionDetails
    {
        [IRCategory("Video")]
        [IRDisplayName("Video Stream")]
        [IRDescription("The stream of the camera to show in the viewer.")]
        [ComboBoxEditor]
        public StreamDto VideoStreamId { get; set; }

        [Browsable(false)]
        public List<StreamDto> ConfiguredStreams { get; set; } = new List<StreamDto>();

        [Browsable(false)]
        public StreamDto DefaultStreamingProfile { get; set; }

        [ReadOnly(true)]
        [IRCategory("PTZ Control")]
        [IRDisplayName("Supports PTZ")]
        public bool SupportsPtz { get; set; }

        [Browsable(false)]
        public List<PtzPresetDto> ConfiguredPtzPresets { get; set; } = new List<PtzPresetDto>();

        [Browsable(false)]
        public List<PtzTourDto> ConfiguredPtzTours { get; set; } = new List<PtzTourDto>();
    }
}
