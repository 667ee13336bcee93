/*
 * A sequential-layout account status record with no cb field, alongside single-bit status flags.
 * Flags combine, so 0x02 | 0x08 gives 0x0A.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_UserAccountStatus
    {
        public IntPtr username;
        public int isLdap;
        public uint flags;
    }

    public enum EVAPI_UserAccountStatusFlags
    {
        None = 0x00,
        LockedFailedAttempts = 0x02,
        ExpiredInactive = 0x04,
        LockedSchedule = 0x08,
        LockedTemporaryAccount = 0x10,
    }

}
