/*
 * Sequential-layout description of one serial PTZ protocol: a name pointer with its length, a
 * presets value, an address range from minAddress to maxAddress, and one int field per feature.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialPTZProtocolInfo
    {
        public nuint cb;
        public IntPtr name;
        public nuint cbName;
        public int presets; 
        public int minAddress; 
        public int maxAddress; 
        public int autoFocus; 
        public int autoBrarozo; 
        public int arbCmd; 
        public int menu; 
        public int flip; 
        public int applePeel; 
        public int delay;
        public int pattern;
    }
}
