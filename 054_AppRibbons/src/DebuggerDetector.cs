/*
 * Decides whether the process runs under a debugger and throws if it does, by running several
 * checks in a fixed order and stopping at the first one that detects. DetectDebugger first asks
 * the managed runtime, then calls native functions it finds by name through GetProcAddress
 * imports, then probes handle closing, and finally walks top-level windows through
 * EnumWindowsProc. The window walk reports back only through the static blFoundProcess flag, so
 * DetectDebugger must reset that flag before each walk. Any exception that escapes the checks
 * makes DetectDebugger answer false.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;

namespace App.Ribbons
{
    sealed class DebuggerDetector
    {
        internal delegate void OutputDebugStringDelegate(
            [MarshalAs(UnmanagedType.LPStr)]string lpOutputString);

        /// <summary>
        /// Native BOOL result: any nonzero value means true, which is why callers compare with 0
        /// instead of treating it as bool.
        /// </summary>
        internal delegate int IsDebuggerPresentDelegate();

        internal delegate int NtQueryInformationProcessDelegate(
            IntPtr ProcessHandle,
            int ProcessInformationClass,
            ProcessBasicInformation ProcessInformation,
            uint ProcessInformationLength,
            out uint ReturnLength);

        internal delegate int NtQueryDebugPortDelegate(
                                   IntPtr ProcessHandle,
                                   int ProcessInformationClass,
                                   out uint debugPort,
                                   uint ProcessInformationLength,
                                   out uint ReturnLength);

        internal const uint ProcessQueryInformation = ((0x000400));//Required to retrieve certain information about a process (see GetExitCodeProcess, GetPriorityClass, IsProcessInJob, QueryFullProcessImageName). A handle that has the PROCESS_QUERY_INFORMATION access right is automatically granted PROCESS_QUERY_LIMITED_INFORMATION.
        internal const uint PageExecuteReadWrite = ((0x0040));
        internal const int InheritHandleFalse = 0;


        [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
        internal static extern void SetLastError(uint dwErrorCode);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
        internal static extern int CloseHandle(IntPtr hObject);
        [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
        internal static extern IntPtr OpenProcess(uint DesiredAccess,
           int InheritHandle, uint ProcessId);

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
        internal static extern uint GetCurrentProcessId();

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// These imports all bind the same GetProcAddress entry point but declare different
        /// delegate return types, so the marshaller wraps the returned address in a callable
        /// delegate of that type; a null delegate means the name was not found.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NtQueryInformationProcessDelegate
            GetNtQueryInformationProcess(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NtQueryDebugPortDelegate
            GetNtQueryDebugPort(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern CheckRemoteDebuggerPresentDelegate
            GetCheckRemoteDebuggerPresent(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern IsDebuggerPresentDelegate
            GetIsDebuggerPresent(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern OutputDebugStringDelegate
            GetOutputDebugString(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern EnumWindowsDelegate
            GetEnumWindows(IntPtr hModule, string procName);

        /// <summary>
        /// Copies the window's class name into the buffer, at most nMaxCount characters including
        /// the terminator.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        internal static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [StructLayout(LayoutKind.Sequential)]
        internal sealed class ProcessBasicInformation
        {
            internal IntPtr Reserved1;
            internal IntPtr PebBaseAddress;
            internal IntPtr Reserved2;
            internal IntPtr Reserved3;
            internal IntPtr UniqueProcessId;
            internal IntPtr InheritedFromUniqueProcessId;
        }


        /// <summary>
        /// Static so the native window callback can report a match to DetectDebugger; because it is
        /// shared, concurrent DetectDebugger calls would see each other's result.
        /// </summary>
        private static bool blFoundProcess;

        /// <summary>
        /// EnumWindows calls this once per top-level window; returning 0 stops the walk at the
        /// first match and 1 continues it, so this method only ever sets the flag to true.
        /// </summary>
        static int EnumWindowsProc(IntPtr wnd, IntPtr caller)
        {
            string window = "OLLYDBG";

            string[] m_Names = { window };
            foreach(string s in m_Names)
                if(string.Compare(GetWindowClassName(wnd),s,true) == 0)
                {
                    blFoundProcess = true;
                    return 0;
                }
            return 1;
        }

        internal static string GetWindowClassName(IntPtr wnd)
        {
            // Buffer of 260 characters; longer class names come back truncated and would then not
            // match.
            StringBuilder sbClassName = new StringBuilder(260);
            GetClassName(wnd, sbClassName, sbClassName.Capacity);
            return sbClassName.ToString();
        }


        /// <summary>
        /// With dbger set to "Debugger" and an empty second argument, the message reads "Debugger
        /// was found - this software cannot be executed under the Debugger."
        /// </summary>
        internal static void ThrowIfDebuggerPresent()
        {
            if (DetectDebugger())
            {
                string dbger = "Debugger";
                throw new Exception(string.Format("{0}{1} was found - this software cannot be " +
                                                  "executed under the {0}.",
                                                  dbger, ""));
            }
        }

        /// <summary>
        /// Checks whether a debugger is attached to the application
        /// </summary>
        /// <returns></returns>
        internal static bool DetectDebugger()
        {
            try
            {
                // The managed check runs first, and a hit skips every native call below.
                if(Debugger.IsAttached) return true;

                string DllKernel32 = "kernel32.dll";

                // kernel32 is already mapped into every Win32 process, so this returns its
                // existing module handle for the lookups below.
                IntPtr hKernel32 = LoadLibrary(DllKernel32);

                IsDebuggerPresentDelegate DynamicBuiltIsDebuggerPresent =
                    GetIsDebuggerPresent(hKernel32, "IsDebuggerPresent");

                // A null delegate skips this check, and the later checks still run.
                if(DynamicBuiltIsDebuggerPresent != null)
                {
                    if(DynamicBuiltIsDebuggerPresent() != 0) return true;
                }

                //-------------------------------------------------
                uint cPID = GetCurrentProcessId();
                // Opens a new handle to the current process with query rights for
                // CheckRemoteDebuggerPresent; IntPtr.Zero on failure skips this check.
                IntPtr hProcess = OpenProcess(ProcessQueryInformation, 0, cPID);

                if(hProcess != IntPtr.Zero)
                {
                    try
                    {
                        CheckRemoteDebuggerPresentDelegate DynDelegateCheckRemoteDebuggerPresent =
                            GetCheckRemoteDebuggerPresent(hKernel32,
                                                       "CheckRemoteDebuggerPresent");
                        if(DynDelegateCheckRemoteDebuggerPresent != null)
                        {
                            int result = 0;

                            // The outer test is the call's success result and the inner one is the
                            // out flag; only when both are nonzero does this count as a detection.
                            if(DynDelegateCheckRemoteDebuggerPresent(hProcess, ref result) != 0)
                            {
                                if(result != 0)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Runs on every path out of the try, including the early return true, so
                        // the handle is always closed.
                        CloseHandle(hProcess);
                    }
                }
                //
                //----------------------------------------------
                bool blVmwareTryError = false;

                try
                {
                    // Closes a fixed, made-up handle value: without a debugger CloseHandle just
                    // returns zero, which is ignored here; only an exception from the call counts
                    // as a detection.
                    CloseHandle(new IntPtr(0x12345678));
                }
                catch
                {
                    blVmwareTryError = true;
                }

                if(blVmwareTryError)
                {
                    return true;
                }

                //Look for debugger windows as a last resort.
                IntPtr hUser32;

                EnumWindowsDelegate pEnumWindows;
                try
                {
                    // Wrapped in its own try so a failure here falls through to the final return
                    // false.
                    hUser32 = LoadLibrary("user32.dll");

                    pEnumWindows = GetEnumWindows(hUser32, "EnumWindows");

                    if(pEnumWindows != null)
                    {
                        // Reset is needed because a previous call may have left the static flag
                        // true.
                        blFoundProcess = false;
                        // EnumWindows runs the callback for every window before it returns, so the
                        // flag is final when it is read on the next line.
                        pEnumWindows(EnumWindowsProc, IntPtr.Zero);
                        if(blFoundProcess != false) return true;
                    }
                }
                catch
                {
                }
                
                //--------------------------------------------------
            }
            catch
            {
            }

            // Reached both when no check detected a debugger and when any check threw, so errors
            // count as no debugger.
            return false;
        }

        /// <summary>
        /// The ref argument receives the BOOL flag for the queried process; it is only meaningful
        /// when the call itself returns nonzero.
        /// </summary>
        internal delegate int CheckRemoteDebuggerPresentDelegate(IntPtr hProcess,
                                                      ref int pbDebuggerPresent);

        internal delegate int EnumWindowsDelegate(
                                                       EnumWindowsProcDelegate lpEnumFunc,
                                                       IntPtr lParam);

        /// <summary>
        /// Shape of the callback that EnumWindows expects: return nonzero to continue, 0 to stop.
        /// </summary>
        internal delegate int EnumWindowsProcDelegate(IntPtr wnd, IntPtr lParam);
    }
}
