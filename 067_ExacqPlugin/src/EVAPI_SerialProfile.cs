/*
 * Sequential-layout serial profile header: a name with its length, then cKeyword, cLineMask,
 * cReplace and cRule counts.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialProfile
    {
        public nuint cb;
        public IntPtr name; 
        public nuint cbName;
        public nuint cKeyword; 
        public nuint cLineMask; 
        public nuint cReplace; 
        public nuint cRule;
    }
}
