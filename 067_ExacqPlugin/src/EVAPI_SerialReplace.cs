/*
 * Sequential-layout replacement rule: match text and replacement text, each a pointer with its
 * length, plus int flags.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialReplace
    {
        public nuint cb;
        public IntPtr match; 
        public nuint cbMatch; 
        public IntPtr replace; 
        public nuint cbReplace; 
        public int flags;
    }
}
