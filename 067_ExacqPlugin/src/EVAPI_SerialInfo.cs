/*
 * Sequential-layout serial source: a name pointer with its cbName length, and a profile id.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialInfo
    {
        public nuint cb;
        public IntPtr name; 
        public nuint cbName;
        public int profileid;
    }
}
