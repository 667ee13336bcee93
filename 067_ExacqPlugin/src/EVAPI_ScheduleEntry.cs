/*
 * Sequential-layout schedule slot spanning firstHour to lastHour, with a 64-bit value for that
 * span.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_ScheduleEntry
    {
        public nuint cb;
        public int firstHour; 
        public int lastHour; 
        public long value;
    }
}
