/*
 * Sequential-layout log query: a log type, 64-bit start and end values, and a log level.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_ServerLogRequest
    {
        public nuint cb;
        public EVAPI_LogType type; 
        public long start; 
        public long end;
        public EVAPI_LogLevel level;
    }
}
