/*
 * Sequential-layout time zone: a name pointer with its length, an int bias, a DST flag, and an
 * offset in seconds.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_TimezoneInfo
    {
        public nuint cb;
        public IntPtr name; 
        public nuint cbName; 
        public int bias; 
        public int usesDst; 
        public int offsetSeconds;
    }
}
