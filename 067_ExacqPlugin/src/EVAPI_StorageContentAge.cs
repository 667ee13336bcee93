/*
 * Sequential-layout pair of 64-bit oldest and desired content-age values.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_StorageContentAge
    {
        public nuint cb;
        public long oldest; 
        public long desired;
    }
}
