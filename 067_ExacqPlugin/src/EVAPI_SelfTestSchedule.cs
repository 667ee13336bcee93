/*
 * Sequential-layout drive self-test schedule: an action type, a 64-bit start value and a one-byte
 * days field.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SelfTestSchedule
    {
        public nuint cb;
        public EVAPI_DriveSelfTestAction type; 
        public long start; 
        public byte days;
    }
}
