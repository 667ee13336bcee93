/*
 * Declares a sequential-layout password policy struct for native interop, plus single-bit
 * validation errors that combine bitwise.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_PasswordRequirements
    {
        public nuint cb; //8

        public int centralized_settings; //4
        public int minimum_length; //4
        public int minimum_upper_case; //4
        public int minimum_lower_case; //4
        public int minimum_numeric; //4
        public int minimum_special; //4
        public int prevent_username_in_password; //4
    }

    public enum EVAPI_PasswordValidationError
    {
        /// <summary>
        /// Each error owns one bit, so a short password lacking digits reports 1 | 8 = 9.
        /// </summary>
        MinimumLengthNotMet = 1 << 0,
        MinimumUpperNotMet = 1 << 1,
        MinimumLowerNotMet = 1 << 2,
        MinimumNumericNotMet = 1 << 3,
        MinimumSpecialNotMet = 1 << 4,
        UsernameContainedInPassword = 1 << 5,
        CommonPasswordDetected = 1 << 6
    }
}
