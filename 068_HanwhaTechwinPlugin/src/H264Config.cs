/*
 * Holds H.264 encoder settings for a stream, such as bitrate control, GOV length, profile and the
 * dynamic GOV and frame rate options, as plain properties with no checks or defaults.
 */
using Newtonsoft.Json;

namespace HanwhaTechwinPlugin
{
    public class H264Config
    {
        public H264Config() { }
        public BitrateControlType BitrateControlType { get; set; }
        public int GOVLength { get; set; }
        public PriorityType PriorityType { get; set; }
        public H264Profile Profile { get; set; }
        public EntropyCoding EntropyCoding { get; set; }
        public bool DynamicGOVEnable { get; set; }
        public int DynamicGOVLength { get; set; }
        public bool SmartCodecEnable { get; set; }
        public bool DynamicFPSEnable { get; set; }
        public int MinDynamicFPS { get; set; }
    }
}
