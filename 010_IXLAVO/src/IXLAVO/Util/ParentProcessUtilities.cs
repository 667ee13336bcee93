/*
 * Finds the parent of a Windows process by asking ntdll for its basic information block and
 * looking up the parent id stored there. The struct is that block, filled in place by
 * NtQueryInformationProcess, and both other overloads end in the handle-based query.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace IXLAVO.Util
{
    public struct ParentProcessUtilities
    {
        // These members must match PROCESS_BASIC_INFORMATION
        internal IntPtr reserved1;
        internal IntPtr pebBaseAddress;
        internal IntPtr reserved2;
        internal IntPtr reserved3;
        internal IntPtr uniqueProcessId;
        internal IntPtr inheritedFromUniqueProcessId;

        [DllImport("ntdll.dll")]
        private static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass,
        ref ParentProcessUtilities processInformation, int processInformationLength, out int returnLength);

        /// <summary>
        /// Gets the parent process
        /// </summary>
        /// <returns>null if process not running</returns>
        public static Process GetParentProcess()
        {
            return GetParentProcess(Process.GetCurrentProcess().Handle);
        }

        public static Process GetParentProcess(int id)
        {
            // GetProcessById throws ArgumentException when no process has this id; unlike the
            // parent lookup below, that exception is not caught.
            return GetParentProcess(Process.GetProcessById(id).Handle);
        }

        /// <summary>
        /// Gets the parent process
        /// </summary>
        /// <param name="handle">Needs 
        /// - Process.GetCurrentProcess().Handle
        /// - Access of: ProcessAccessFlags.QueryInformation</param>
        /// <returns>null if process not running</returns>
        public static Process GetParentProcess(IntPtr handle)
        {
            ParentProcessUtilities pbi = new ParentProcessUtilities();
            // Class 0 requests the basic information block; the buffer is six pointers, 24 bytes
            // in a 32-bit process or 48 in a 64-bit one, and a nonzero status is thrown as a
            // Win32Exception.
            int status = NtQueryInformationProcess(handle, 0, ref pbi, Marshal.SizeOf(pbi), out int returnLength);
            if (status != 0)
                throw new Win32Exception(status);

            try
            {
                // A parent that has exited makes GetProcessById throw ArgumentException, reported
                // as null.
                return Process.GetProcessById(pbi.inheritedFromUniqueProcessId.ToInt32());
            }
            catch (ArgumentException)
            {
                // not found
                return null;
            }
        }
    }
}
