using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace A
{
    /// <summary>
    /// Runs a sequence of checks for an attached debugger; any single positive check counts as a
    /// detection.
    /// </summary>
    internal class AntiDebug
    {
        /// <summary>
        /// Sequential layout so the fields line up with the native structure the query fills in.
        /// Every field is pointer-sized, so the size changes with process bitness.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class ProcessBasicInformation
        {
            internal nint ExitStatus;

            internal nint PebBaseAddress;

            internal nint AffinityMask;

            internal nint BasePriority;

            internal nint UniqueProcessId;

            internal nint InheritedFromUniqueProcessId;
        }

        internal const uint ProcessQueryInformation = 1024u;

        internal const uint ProcessDupHandle = 64u;

        internal const int ProcessBasicInformationClass = 0;

        /// <summary>
        /// Set by EnumWindowsCallback during a window enumeration. Static, so concurrent calls to
        /// DetectDebugger share it.
        /// </summary>
        private static bool debuggerWindowFound;

        [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
        internal static extern void SetLastError(uint errorCode);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
        internal static extern int CloseHandle(nint handle);

        [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
        internal static extern nint OpenProcess(uint desiredAccess, int inheritHandle, uint processId);

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
        internal static extern uint GetCurrentProcessId();

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern nint LoadLibrary(string fileName);

        /// <summary>
        /// All GetProcAddress imports share one entry point and differ only in the delegate type
        /// the returned pointer is marshalled to. A missing export comes back as a null delegate.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern NtQueryInformationProcessDelegate GetNtQueryInformationProcess(nint module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern NtQueryInformationProcessDebugPortDelegate GetNtQueryInformationProcessDebugPort(nint module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern CheckRemoteDebuggerPresentDelegate GetCheckRemoteDebuggerPresent(nint module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern IsDebuggerPresentDelegate GetIsDebuggerPresent(nint module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern OutputDebugStringDelegate GetOutputDebugString(nint module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern EnumWindowsDelegate GetEnumWindows(nint module, string procName);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        internal static extern int GetClassName(nint wnd, StringBuilder className, int maxCount);

        internal delegate int CheckRemoteDebuggerPresentDelegate(nint hProcess, ref int pbDebuggerPresent);

        internal delegate int EnumWindowsDelegate(EnumWindowsProc lpEnumFunc, nint lParam);

        internal delegate int EnumWindowsProc(nint wnd, nint lParam);

        internal delegate void OutputDebugStringDelegate([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

        internal delegate int NtQueryInformationProcessDebugPortDelegate(nint ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

        internal delegate int NtQueryInformationProcessDelegate(nint ProcessHandle, int ProcessInformationClass, ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);

        internal delegate int IsDebuggerPresentDelegate();

        /// <summary>
        /// Per-window callback. Returning 0 stops the enumeration on the first matching class name;
        /// returning 1 continues it.
        /// </summary>
        private static int EnumWindowsCallback(nint wnd, nint lParam)
        {
            string[] array = new string[1]
            {
                c5a7887dec5dd2c6e7d9ea0c3d80e8d4e.ca7f3216086fd53adf449d2210b6e94f5(77)
            };
            string text = GetWindowClassName(wnd);
            for (int i = 0; i < array.Length; i++)
            {
                // The class name comparison ignores case.
                if (string.Compare(text, array[i], ignoreCase: true) == 0)
                {
                    debuggerWindowFound = true;
                    return 0;
                }
            }

            return 1;
        }

        internal static string GetWindowClassName(nint wnd)
        {
            // Class names longer than the 260-character buffer are cut short, so a longer name can
            // never match.
            StringBuilder stringBuilder = new StringBuilder(260);
            GetClassName(wnd, stringBuilder, stringBuilder.Capacity);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Throws only when DetectDebugger reports a debugger; otherwise it returns without effect.
        /// </summary>
        internal static void ThrowIfDebuggerAttached()
        {
            if (DetectDebugger())
            {
                string path = c5a7887dec5dd2c6e7d9ea0c3d80e8d4e.ca7f3216086fd53adf449d2210b6e94f5(92);
                throw new Exception(string.Format(c5a7887dec5dd2c6e7d9ea0c3d80e8d4e.ca7f3216086fd53adf449d2210b6e94f5(109), path, ""));
            }
        }

        /// <summary>
        /// Returns true at the first check that succeeds. Any exception escaping the checks is
        /// swallowed and gives false, so a failure reads as "no debugger".
        /// </summary>
        internal static bool DetectDebugger()
        {
            try
            {
                // The managed check runs first and is the cheapest; the native checks below only
                // run if it is false.
                if (Debugger.IsAttached)
                {
                    return true;
                }

                nint moduleHandle = LoadLibrary(c5a7887dec5dd2c6e7d9ea0c3d80e8d4e.ca7f3216086fd53adf449d2210b6e94f5(243));
                IsDebuggerPresentDelegate isDebuggerPresent = GetIsDebuggerPresent(moduleHandle, c5a7887dec5dd2c6e7d9ea0c3d80e8d4e.ca7f3216086fd53adf449d2210b6e94f5(268));
                // A null delegate means the export was not found, and that check is skipped
                // instead of throwing.
                if (isDebuggerPresent != null && isDebuggerPresent() != 0)
                {
                    return true;
                }

                uint currentProcessId = GetCurrentProcessId();
                // Opens the current process with query-information access (1024); the handle is
                // needed by the remote-debugger check.
                nint num = OpenProcess(1024u, 0, currentProcessId);
                if (num != IntPtr.Zero)
                {
                    try
                    {
                        CheckRemoteDebuggerPresentDelegate checkRemoteDebuggerPresent = GetCheckRemoteDebuggerPresent(moduleHandle, c5a7887dec5dd2c6e7d9ea0c3d80e8d4e.ca7f3216086fd53adf449d2210b6e94f5(303));
                        if (checkRemoteDebuggerPresent != null)
                        {
                            int pbDebuggerPresent = 0;
                            // Counts only when the call succeeds (nonzero) and also sets the flag;
                            // a failed call is not a detection.
                            if (checkRemoteDebuggerPresent(num, ref pbDebuggerPresent) != 0 && pbDebuggerPresent != 0)
                            {
                                return true;
                            }
                        }
                    }
                    finally
                    {
                        // Closes the handle on every path, including the early return above.
                        CloseHandle(num);
                    }
                }

                bool flag = false;
                try
                {
                    // Closes a handle value that was never opened. A detection here depends only
                    // on whether this call raises an exception; the return value is ignored.
                    CloseHandle(new IntPtr(305419896));
                }
                catch
                {
                    flag = true;
                }

                if (flag)
                {
                    return true;
                }

                try
                {
                    nint moduleHandle2 = LoadLibrary(c5a7887dec5dd2c6e7d9ea0c3d80e8d4e.ca7f3216086fd53adf449d2210b6e94f5(356));
                    EnumWindowsDelegate enumWindows = GetEnumWindows(moduleHandle2, c5a7887dec5dd2c6e7d9ea0c3d80e8d4e.ca7f3216086fd53adf449d2210b6e94f5(377));
                    if (enumWindows != null)
                    {
                        // Cleared before each enumeration so a match from an earlier call is not
                        // reused.
                        debuggerWindowFound = false;
                        enumWindows(EnumWindowsCallback, IntPtr.Zero);
                        if (debuggerWindowFound)
                        {
                            return true;
                        }
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }

            return false;
        }
    }
}
