/*
 * Sequential-layout span from firstMinute to lastMinute, with a 32-bit cb field.
 */
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_ServerAccessScheduleEntry
    {
        public uint cb;
        public uint firstMinute; 
        public uint lastMinute;
    }
}
