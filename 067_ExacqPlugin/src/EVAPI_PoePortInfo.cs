/*
 * Sequential-layout record for one PoE port: its number, plus name and MAC strings, each a pointer
 * paired with a cb length.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_PoePortInfo
    {
        public nuint cb;
        public uint portNumber;
        public IntPtr name;
        public nuint cbName;
        public IntPtr mac;
        public nuint cbMac;
    }
}
