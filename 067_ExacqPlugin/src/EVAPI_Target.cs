/*
 * Sequential-layout target record. It holds enabled, type and percent, address and mount-point
 * strings, gigabyte usage, a run of 64-bit time values, archived megabytes, content age,
 * direct-search credentials and a bookmark flag.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_Target
    {
        public nuint cb;
        public int enabled; 
        public int type; 
        public int percent; 
        public IntPtr address; 
        public nuint cbAddress; 
        public IntPtr mountPoint; 
        public nuint cbMountPoint; 
        public nuint gbUsed; 
        public nuint gbTotal; 
        public nuint gbFree;
        public long tmOldest;
        public long tmPrematureDelete;
        public long tmTaskBegin;
        public long tmTaskEnd;
        public long tmHourBegin;
        public long tmHourEnd;
        public long tmHourCurrent;
        public nuint mbArchived;
        public long dtmContentAge;
        public int directSearchEnabled;
        public IntPtr directSearchUsername;
        public nuint cbDirectSearchUsername;
        public IntPtr directSearchPassword;
        public nuint cbDirectSearchPassword;
        public int archiveBookmarks;
        /// <summary>
        /// Embedded by value, so its cb, expiration_type and days fields sit directly after
        /// archiveBookmarks in the native layout.
        /// </summary>
        public EVAPI_RecordingExpiration recordingExpiration;
    }
}
