#region

using System;
using System.Runtime.InteropServices;
using System.Text;

#endregion

namespace Holders
{
    internal sealed class DebuggerCheck
    {
        internal const uint ProcessQueryInformation = 0x00000400;
        internal const uint ProcessDupHandle = 0x00000040;
        internal const int NoFlags = 0;
        private static bool isRunningOnDebugger;

        [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
        internal static extern void SetLastError(uint dwErrCode);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
        internal static extern int CloseHandle(IntPtr hHandle);

        [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
        internal static extern IntPtr OpenProcess(uint dwDesiredAccess, int bInheritHandle, uint dwProcessId);

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
        internal static extern uint GetCurrentProcessId();

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern NtQueryInformationProcessDelegate GetProcAddressNtQuery(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern QueryDebugPortDelegate GetProcAddressQueryDebugPort(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern CheckRemoteDebuggerPresentDelegate GetProcAddressCheckRemoteDebugger(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern IsDebuggerPresentDelegate GetProcAddressIsDebuggerPresent(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern OutputDebugStringDelegate GetProcAddressOutputDebugString(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern EnumWindowsDelegate GetProcAddressEnumWindows(IntPtr hModule, string procName);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        internal static extern int GetClassName(IntPtr hwnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// EnumWindows callback. Returning 0 stops the enumeration at the first matching class
        /// name, and 1 continues it. The comparison ignores case.
        /// </summary>
        private static int EnumWindowsCallback(IntPtr hwnd, IntPtr lParam)
        {
            string[] classNames = {"OLLYDBG"};
            string clazz = GetWindowClassName(hwnd);
            foreach (string t in classNames)
            {
                if (string.Compare(clazz, t, true) == 0)
                {
                    isRunningOnDebugger = true;
                    return 0;
                }
            }
            return 1;
        }

        internal static string GetWindowClassName(IntPtr hwnd)
        {
            // Class names longer than 260 characters are truncated. If GetClassName fails, the
            // result is an empty string, which matches nothing.
            var builder = new StringBuilder(260);
            GetClassName(hwnd, builder, builder.Capacity);
            return builder.ToString();
        }

        internal static void ThrowIfDebugged()
        {
            if (IsDebuggerAttached())
            {
                string processName = "IntegritiModelTranslator";
                // The message always names the same fixed process, not the current process name.
                throw new Exception(string.Concat("CheckDebugger failure. Process: ", processName, ""));
            }
        }

        internal static bool IsDebuggerAttached()
        {
            try
            {
                // The managed debugger flag is checked first. Any positive result returns at once
                // and skips the native checks.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    return true;
                }

                IntPtr hModule = LoadLibrary("kernel32.dll");
                IsDebuggerPresentDelegate proc = GetProcAddressIsDebuggerPresent(hModule, "CheckRemoteDebuggerPresent");
                if (proc != null)
                {
                    if (proc() != 0)
                        return true;
                }

                uint procId = GetCurrentProcessId();
                // The handle is only used when OpenProcess succeeds. The finally block closes it
                // even when the check returns true.
                IntPtr procHandle = OpenProcess(ProcessQueryInformation, NoFlags, procId);
                if (!(procHandle == IntPtr.Zero))
                {
                    try
                    {
                        CheckRemoteDebuggerPresentDelegate remoteDebuggerCheck = GetProcAddressCheckRemoteDebugger(hModule, "NtQueryInformationProcess");
                        if (remoteDebuggerCheck != null)
                        {
                            int pbDebuggerPresent = 0;
                            // Both the call's return value and the output flag must be nonzero. A
                            // failed call counts as no debugger.
                            if (remoteDebuggerCheck(procHandle, ref pbDebuggerPresent) != 0 && pbDebuggerPresent != 0)
                            {
                                return true;
                            }
                        }
                    }
                    finally
                    {
                        CloseHandle(procHandle);
                    }
                }

                // If closing this handle value raises an exception, that is treated as a debugger
                // being present. If it returns without throwing, the check passes.
                bool obsolete = false;
                try
                {
                    CloseHandle(new IntPtr(0x12345678));
                }
                catch
                {
                    obsolete = true;
                }
                if (obsolete)
                    return true;

                //Let's check the dbg process in the system
                try
                {
                    IntPtr hKernel32 = LoadLibrary("kernel32.dll");
                    EnumWindowsDelegate enumWindows = GetProcAddressEnumWindows(hKernel32, "EnumWindows");
                    if (enumWindows != null)
                    {
                        // The flag is static, so it is reset before each enumeration. Concurrent
                        // calls share it.
                        isRunningOnDebugger = false;
                        // The delegate is held in a local so it stays reachable while native code
                        // calls back into it.
                        EnumWindowProcDelegate windowsCallback = EnumWindowsCallback;
                        int enumWindowsResult = enumWindows(windowsCallback, IntPtr.Zero);
                        if (isRunningOnDebugger)
                            return true;
                    }
                }
                catch
                {
                    // ignored
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }

        /// <summary>
        /// Sequential layout keeps the fields in the declared order for marshalling to native code.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal sealed class ProcessBasicInformation
        {
            internal IntPtr ExitStatus;
            internal IntPtr PebBaseAddress;
            internal IntPtr AffinityMask;
            internal IntPtr BasePriority;
            internal IntPtr UniqueProcessId;
            internal IntPtr InheritedFromUniqueProcessId;
        }

        internal delegate void OutputDebugStringDelegate([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);
        internal delegate int NtQueryInformationProcessDelegate(IntPtr ProcessHandle, int ProcessInformationClass, ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);
        internal delegate int QueryDebugPortDelegate(IntPtr ProcessHandle, int ProcessInformationClass, [Out] out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);
        internal delegate int CheckRemoteDebuggerPresentDelegate(IntPtr hProcess, ref int pbDebuggerPresent);
        internal delegate int IsDebuggerPresentDelegate();
        internal delegate int EnumWindowsDelegate(EnumWindowProcDelegate lpEnumFunc, IntPtr lParam);
        internal delegate int EnumWindowProcDelegate(IntPtr wnd, IntPtr lParam);
    }
}
