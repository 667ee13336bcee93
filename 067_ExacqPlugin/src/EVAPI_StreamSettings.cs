/*
 * Sequential-layout stream settings with a 32-bit cb: the selected mode, then one pointer per
 * mode-specific value.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_StreamSettings
    {
        public uint cb;
        public EVAPI_StreamMode selected_mode;
        public IntPtr cq_quality;
        public IntPtr cbr_target_bitrate;
        public IntPtr minmax_min_bitrate; 
        public IntPtr minmax_max_bitrate; 
        public IntPtr cvbr_quality; 
        public IntPtr cvbr_max_bitrate;
    }
}
