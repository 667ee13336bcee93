/*
 * Sequential-layout preset-tour settings; unlike most sibling structs, its leading cb field is a
 * 32-bit uint.
 */
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_PresetTourSettings
    {
        public uint cb;
        public int capable;
        public int max;
        public int enabled;
        public int dwell;
        public int idle;

    }
}
