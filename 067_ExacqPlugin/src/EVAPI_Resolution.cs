/*
 * Sequential-layout resolution: pointer-sized width and height, plus a name pointer with its
 * cbname length.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_Resolution
    {
        public nuint cb;
        public nuint width; 
        public nuint height; 
        public IntPtr name; 
        public nuint cbname;
    }
}
