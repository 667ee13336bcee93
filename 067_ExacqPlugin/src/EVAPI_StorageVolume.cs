/*
 * Sequential-layout volume: a type string pointer with its length, a 64-bit capacity, and a
 * supportsPrep flag.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_StorageVolume
    {
        public nuint cb;
        public IntPtr type; 
        public nuint cbType;
        public long capacity; 
        public int supportsPrep;
    }
}
