/*
 * Sequential-layout drive summary: an enabled flag, percent, capacity and free space as ints.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_StorageDrive
    {
        public nuint cb;
        public int enabled; 
        public int percent; 
        public int capacity; 
        public int free;
    }
}
