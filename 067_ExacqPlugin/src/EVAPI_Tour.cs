/*
 * Sequential-layout tour: name and description pointers, an index, and a cview count with the
 * ppvwtour pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_Tour
    {
        public nuint cb;
        public IntPtr name; 
        public IntPtr desc; 
        public uint index; 
        public nuint cview; 
        public IntPtr ppvwtour;
    }
}
