/*
 * Sequential-layout time-server settings: an NTP address with its length and an enable flag for
 * the server, and the same triple for IP cameras.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_TimeServers
    {
        public nuint cb;
        public IntPtr serverNTPAddress; 
        public nuint cbServerNTPAddress; 
        public int serverNTPEnabled; 
        public IntPtr ipCameraNTPAddress; 
        public nuint cbIpCameraNTPAddress; 
        public int ipCameraNTPEnabled;
    }
}
