/*
 * Sequential-layout capability report of six int fields after cb. They cover disabling users,
 * lockout by failed logins or inactivity, available user settings, password requirements, and
 * lockout auto re-enable.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_UserAccountSecurityCapabilities
    {
        public nuint cb;
        public int supports_disable_user;
        public int supports_failed_login_attempt_count_lockout;
        public int supports_inactivity_days_lockout;
        public int available_user_settings;
        public int supports_password_requirements;
        public int supports_login_lockout_auto_reenable;
    }
}
