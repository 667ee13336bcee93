/*
 * Sequential-layout lockout settings: a failed-login count, inactivity days, and minutes before a
 * locked login re-enables.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_UserAccountSecuritySettings
    {
        public nuint cb;
        public int failed_login_attempt_count_lockout;
        public int inactivity_days_lockout;
        public int login_lockout_reenable_minutes;
    }
}
