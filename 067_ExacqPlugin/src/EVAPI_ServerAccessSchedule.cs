/*
 * Sequential-layout access schedule with 32-bit uint sizes: GUID and name strings, plus an entries
 * pointer and its numEntries count.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_ServerAccessSchedule
    {
        public uint cb;
        public IntPtr scheduleGuid; 
        public uint cbScheduleGuid;
        public IntPtr name; 
        public uint cbName;
        public IntPtr entries; 
        public uint numEntries;
    }
}
