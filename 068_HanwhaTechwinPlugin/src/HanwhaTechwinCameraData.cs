using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace HanwhaTechwinPlugin
{
    /// <summary>
    /// A camera's settings: the video profiles its recorder channel offers (filled by the child
    /// refresh) and the profile versions that refresh settles on for the MJPEG and H.264 streams.
    /// </summary>
    public class HanwhaTechwinCameraData
    {
        [Browsable(false)]
        public List<VideoProfile> VideoProfiles { get; set; } = new List<VideoProfile>();

        [Browsable(false)]
        public int MJPEGVersion { get; set; }

        [Browsable(false)]
        public int H264Version { get; set; }

        /// <summary>The number of frames of the footage played back; zero or less when unknown.</summary>
        [Browsable(false)]
        public int TotalFrameNum { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public EncodingType MJPEGProfileType => EncodingType.MJPEG;

        [XmlIgnore]
        [Browsable(false)]
        public EncodingType H264ProfileType => EncodingType.H264;

        /// <summary>Lists for the editor (a profile's source to its name), under their titles.</summary>
        [XmlIgnore]
        [Browsable(false)]
        public Dictionary<string, Dictionary<object, string>> ProfileMetaData { get; } = new Dictionary<string, Dictionary<object, string>>();

        public void AddMetaDataToProfile(string title, Dictionary<object, string> values) => ProfileMetaData[title] = values;

        public void UpdateVideoProfiles(List<VideoProfile> videoProfiles) => VideoProfiles = videoProfiles;

        public void UpdateMJPEGVersion(int version) => MJPEGVersion = version;

        public void UpdateH264Version(int version) => H264Version = version;
    }
}
