/*
 * Sequential-layout serial keyword: an id, a match-text pointer with its cbMatch length, and int
 * flags.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialKeyword
    {
        public nuint cb;
        public uint id;
        public IntPtr match;
        public nuint cbMatch;
        public int flags;
    }
}
