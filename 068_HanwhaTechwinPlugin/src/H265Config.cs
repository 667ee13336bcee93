/*
 * Holds H.265 encoder settings that mirror the H.264 set apart from the profile type; enum
 * properties start at their zero values and integers at zero until assigned.
 */
using Newtonsoft.Json;

namespace HanwhaTechwinPlugin
{
    public class H265Config
    {
        public H265Config() { }
        public BitrateControlType BitrateControlType { get; set; }
        public int GOVLength { get; set; }
        public PriorityType PriorityType { get; set; }
        public H265Profile Profile { get; set; }
        public EntropyCoding EntropyCoding { get; set; }
        public bool SmartCodecEnable { get; set; }
        public bool DynamicGOVEnable { get; set; }
        public int DynamicGovLength { get; set; }
        public bool DynamicFPSEnable  { get; set; }
        public int MinDynamicFPS { get; set; }
    }
}
