/*
 * Sequential-layout second-reviewer settings: six one-byte flags followed by two password
 * pointers. Widening any flag to int would move both pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SecondReviewerInfo
    {
        public nuint cb;
        public byte supported; 
        public byte enabled; 
        public byte requiredForLive; 
        public byte requiredForSearch; 
        public byte requiredForExport; 
        public byte authorized; 
        public IntPtr passwordOne; 
        public IntPtr passwordTwo;
    }
}
