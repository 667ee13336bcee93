/*
 * Sequential-layout rule header: an id, a name pointer with its cbName length, and a cPattern
 * count.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialRule
    {
        public nuint cb;
        public int id;
        public IntPtr name; 
        public nuint cbName;
        public nuint cPattern;
    }
}
