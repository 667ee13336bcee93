/*
 * Finds the parent of a process by calling NtQueryInformationProcess with information class 0,
 * which fills this struct with the basic process information. The parent's id is read from
 * InheritedFromUniqueProcessId and resolved through Process.GetProcessById.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Utilities;

public struct ProcessBasicInformation
    {
        /// <summary>
        /// The fields are filled by the native call, so their order and pointer size must match the
        /// native layout.
        /// </summary>
        internal IntPtr Reserved1;
        internal IntPtr PebBaseAddress;
        internal IntPtr Reserved2A;
        internal IntPtr Reserved2B;
        internal IntPtr UniqueProcessId;
        internal IntPtr InheritedFromUniqueProcessId;
        
        [DllImport("ntdll.dll", EntryPoint = "NtQueryInformationProcess")]
        private static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass, ref ProcessBasicInformation processInformation, int processInformationLength, out int returnLength);
        public static Process GetParentProcess() => ProcessBasicInformation.GetParentProcess(Process.GetCurrentProcess().Handle);

        public static Process GetParentProcess(int id) => ProcessBasicInformation.GetParentProcess(Process.GetProcessById(id).Handle);

        public static Process GetParentProcess(IntPtr handle)
        {
            ProcessBasicInformation info = default(ProcessBasicInformation);
            int status = ProcessBasicInformation.NtQueryInformationProcess(handle, 0, ref info, Marshal.SizeOf<ProcessBasicInformation>(info), out int _);
            // A nonzero NTSTATUS is raised as a Win32Exception.
            if (status != 0) throw new Win32Exception(status);
            try
            {
                // GetProcessById throws ArgumentException when no process with that id is running,
                // for example after the parent has exited. Null is then returned.
                return Process.GetProcessById(info.InheritedFromUniqueProcessId.ToInt32());
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
