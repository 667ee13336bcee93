/*
 * Sequential-layout search request: an event-source identifier embedded inline, then a key-search
 * pointer and its count.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SearchEventParameters
    {
        public nuint cb; 
        public EVAPI_EventSourceIdentifier identifier; 
        public IntPtr key_searches; 
        public nuint num_key_searches;
    }
}
