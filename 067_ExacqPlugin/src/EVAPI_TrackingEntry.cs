/*
 * Sequential-layout tracking entry: a GUID string pointer with its length, a device id, and a
 * targets pointer with its cTargets count.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_TrackingEntry
    {
        public nuint cb;
        public IntPtr guid; 
        public nuint cbGuid;
        public uint deviceId; 
        public IntPtr targets; 
        public nuint cTargets;
    }
}
