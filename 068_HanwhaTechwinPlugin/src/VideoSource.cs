using System.Collections.Generic;

namespace HanwhaTechwinPlugin
{
    // Replies of the recorder's CGI that the request manager reads, as its siblings
    // (RegisteredCamerasCollection, VideoProfilePolicyCollection): JSON bound by property name.

    public class DeviceInformation
    {
        public DeviceInformation() { }
        public string Model { get; set; }
        public HanwhaDeviceType DeviceType { get; set; }
    }

    public class VideoSourceCollection
    {
        public VideoSourceCollection() { }
        public List<VideoSource> VideoSources { get; set; } = new List<VideoSource>();
    }

    public class VideoSource
    {
        public VideoSource() { }
        public int ID { get; set; }
        public string Name { get; set; }
        public VideoSourceState State { get; set; }
    }

    public class VideoProfileCollection
    {
        public VideoProfileCollection() { }
        public List<VideoProfileChannelCollection> VideoProfiles { get; set; } = new List<VideoProfileChannelCollection>();
    }

    public class VideoProfileChannelCollection
    {
        public VideoProfileChannelCollection() { }
        public int ChannelIndex { get; set; }
        public List<VideoProfile> VideoProfiles { get; set; } = new List<VideoProfile>();
    }

    public class VideoProfile
    {
        public VideoProfile() { }
        public int Source { get; set; }
        public string Name { get; set; }
        public EncodingType ProfileType { get; set; } = EncodingType.Unknown;
        public int? ProfileVersion { get; set; }
    }
}
