/*
 * Sequential-layout line mask: a match-text pointer, its cbMatch length, and int flags.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialLineMask
    {
        public nuint cb;
        public IntPtr match; 
        public nuint cbMatch; 
        public int flags;
    }
}
