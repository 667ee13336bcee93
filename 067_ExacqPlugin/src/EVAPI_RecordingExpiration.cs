/*
 * Sequential-layout pairing of an expiration kind with a day count; EVAPI_Target embeds it inline.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_RecordingExpiration
    {
        public nuint cb;
        public EVAPI_ExpirationType expiration_type; 
        public int days;
    }
}
