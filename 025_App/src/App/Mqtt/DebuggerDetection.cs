using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace App.Mqtt
{
    /// <summary>
    /// Runs several independent checks for an attached debugger. Any positive check counts as
    /// attached.
    /// </summary>
    internal class DebuggerDetection
    {
        internal const UInt32 ProcessQueryInformation = 0x0400;
        internal const UInt32 ProcessDuplicateHandle = 0x00000040;

        internal const int InheritHandleFalse = 0;

        [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
        internal static extern void SetLastError(uint errorCode);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
        internal static extern int CloseHandle(IntPtr handle);

        [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
        internal static extern IntPtr OpenProcess(uint desiredAccess, int inheritHandle, uint processId);

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
        internal static extern uint GetCurrentProcessId();

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NtQueryInformationProcessDelegate GetNtQueryInformationProcess(IntPtr module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NtQueryDebugPortDelegate GetNtQueryDebugPort(IntPtr module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern CheckRemoteDebuggerPresentDelegate GetCheckRemoteDebuggerPresent(IntPtr module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern IsDebuggerPresentDelegate GetIsDebuggerPresent(IntPtr module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern OutputDebugStringProc GetOutputDebugString(IntPtr module, string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern EnumWindowsFunc GetEnumWindows(IntPtr module, string procName);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        internal static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

        [StructLayout(LayoutKind.Sequential)]
        internal class ProcessBasicInformation
        {
            internal IntPtr ExitStatus;
            internal IntPtr PebBaseAddress;
            internal IntPtr AffinityMask;
            internal IntPtr BasePriority;
            internal IntPtr UniqueProcessId;
            internal IntPtr InheritedFromUniqueProcessId;
        }

        internal delegate void OutputDebugStringProc([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);
        internal delegate int NtQueryInformationProcessDelegate(IntPtr ProcessHandle, int ProcessInformationClass, ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);
        internal delegate int CheckRemoteDebuggerPresentDelegate(IntPtr hProcess, ref int pbDebuggerPresent);
        internal delegate int NtQueryDebugPortDelegate(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);
        internal delegate int IsDebuggerPresentDelegate();
        internal delegate int EnumWindowsFunc(EnumWindowsProc lpEnumFunc, IntPtr lParam);
        internal delegate int EnumWindowsProc(IntPtr wnd, IntPtr lParam);

        private static bool frameWindowFound = false;

        private static int FindFrameWindowCallback(IntPtr wnd, IntPtr lParam) {
            // Window class names are compared case-insensitively against this list.
            string[] vs = new string[] { "ApplicationFrameWindow" };
            string te = GetWindowClassName(wnd);

            foreach (string s in vs)
            {
                if(String.Compare(te, s, true) == 0) {
                    // The callback returns 0 to stop the enumeration at the first match and 1 to
                    // continue it. The result is passed back through a static field, which is why
                    // calls are not safe to run in parallel.
                    frameWindowFound = true;
                    return InheritHandleFalse;
                }
            }

            return 1;
        }

        internal static string GetWindowClassName(IntPtr wnd) {
            // Allows up to 260 characters. Longer class names are cut short, so they would not
            // match.
            StringBuilder buff = new StringBuilder(260);
            int res = GetClassName(wnd, buff, buff.Capacity);
            
            return buff.ToString();
        }

        internal static void ThrowIfDebuggerAttached() {
            if(IsDebuggerAttached()) {
                string reason = "";
                // The reason is always empty, so the message always reads "Driver not Loaded.
                // [Debugging]".
                throw new System.Exception(string.Format("Driver not Loaded. [Debugging{0}]", reason, ""));
            }
        }

        internal static bool IsDebuggerAttached() {
            try {

                // This managed check comes first and is the cheapest. The native checks below run
                // only when it reports false.
                if(Debugger.IsAttached) {
                    return true;
                }

                IntPtr ntdll = LoadLibrary("ntdll.dll");
                IsDebuggerPresentDelegate isDebuggerPresent = GetIsDebuggerPresent(ntdll, "IsDebuggerPresent");

                // A lookup that returns no entry point skips this check rather than failing the
                // whole call.
                if(isDebuggerPresent != null) {
                    if(isDebuggerPresent() != InheritHandleFalse) {
                        return true;
                    }
                }

                uint processId = GetCurrentProcessId();
                // This needs only query access. If the open fails, the remote check is skipped.
                IntPtr hProcess = OpenProcess(ProcessQueryInformation, 0, processId);

                if(hProcess != IntPtr.Zero) {
                    try {

                        CheckRemoteDebuggerPresentDelegate checkRemoteDebugger = GetCheckRemoteDebuggerPresent(ntdll, "NtQueryInformationProcess");
                        if(checkRemoteDebugger != null) {
                            int debuggerPresent = 0;
                            if(checkRemoteDebugger(hProcess, ref debuggerPresent) != 0 && debuggerPresent != 0) {
                                return true;
                            }
                        }
                    } finally {
                        // The handle is closed even when the check returns early with true.
                        CloseHandle(hProcess);
                    }
                }

                bool isTSClient = false;
                try {
                    // Only an exception thrown by this call counts as a debugger. A normal failure
                    // return code is ignored.
                    int mi = CloseHandle(new IntPtr(0x12345678));   // Unexpected invalid handle
                }catch {
                    isTSClient = true;
                }

                if(isTSClient) {
                    return true;
                }

                try {
                    IntPtr user32 = LoadLibrary("user32.dll");
                    EnumWindowsFunc enumWindows = GetEnumWindows(user32, "EnumWindows");

                    if(enumWindows != null) {
                        // The flag is reset before each enumeration so a match from an earlier
                        // call cannot leak into this one.
                        frameWindowFound = false;
                        int result = enumWindows(FindFrameWindowCallback, IntPtr.Zero);
                        if(frameWindowFound) {
                            return true;
                        }
                    }
                } catch { }
            } catch { }

            return false;
        }
    }
}
