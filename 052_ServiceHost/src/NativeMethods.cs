using System;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;

namespace ServiceHost
{
    sealed class NativeMethods
    {
        internal delegate int EnumWindowsDelegate(EnumWindowsCallback lpEnumFunc,
            IntPtr lParam);

        internal delegate int EnumWindowsCallback(IntPtr wnd, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        internal static extern int GetClassName(IntPtr hWnd,
            
            StringBuilder className,
            int maxCount);

        /// <summary>
        /// This flag is static and set by the callback. It is cleared before each enumeration.
        /// </summary>
        private static bool debuggerWindowFound = false;

        /// <summary>
        /// This is the EnumWindows callback. Returning 0 stops the enumeration once a matching
        /// class is found, and returning 1 continues it. The match ignores case.
        /// </summary>
        private static int CheckWindowClass( IntPtr hWnd, 
			IntPtr lParam )
        {
            string[] debuggerClassNames = { StringTable.ReadString( 699) };
            string className = GetWindowClassName( hWnd );
            foreach ( string debuggerClassName in debuggerClassNames )
            {
                if ( String.Compare( className, 
					debuggerClassName,
					true ) == 0 )
                {
                    debuggerWindowFound = true;
                    return 0;
                }
            }
            return 1;
        }

        internal static string GetWindowClassName( IntPtr hWnd )
        {
            // 260 characters is the buffer size given to GetClassName. Longer class names are cut
            // short.
            StringBuilder className = new StringBuilder(260);
            int length = GetClassName( hWnd,
                className,
                className.Capacity );
            return className.ToString();
        }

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

        internal delegate void OutputDebugStringDelegate(
            [MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

        internal delegate int NtQueryInformationProcessDelegate(
            IntPtr ProcessHandle,
            int ProcessInformationClass,
            ProcessBasicInformation ProcessInformation,
            uint ProcessInformationLength,
            out uint ReturnLength);

        internal delegate int QueryDebugPortDelegate(
            IntPtr ProcessHandle,
            int ProcessInformationClass,
            out uint debugPort,
            uint ProcessInformationLength,
            out uint ReturnLength);

        internal delegate int IsDebuggerPresentDelegate();

        internal delegate int CheckRemoteDebuggerPresentDelegate(IntPtr hProcess, ref int pbDebuggerPresent);

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern NtQueryInformationProcessDelegate GetNtQueryInformationProcess(
            IntPtr module,
            string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern QueryDebugPortDelegate GetQueryDebugPort(
            IntPtr module,
            string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern CheckRemoteDebuggerPresentDelegate GetCheckRemoteDebuggerPresent(
            IntPtr module,
            string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern IsDebuggerPresentDelegate GetIsDebuggerPresent(
            IntPtr module,
            string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern OutputDebugStringDelegate GetOutputDebugStringProc(
            IntPtr module,
            string procName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern EnumWindowsDelegate GetEnumWindowsProc(
            IntPtr module,
            string procName);

        internal const uint ProcessQueryInformation = 0x0400;

        internal const uint ReadAccessMask = 0x0040;

        internal const int NoError = 0;

        [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
        internal static extern void SetLastError(uint errorCode);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
        internal static extern int CloseHandle(IntPtr handle);

        [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
        internal static extern IntPtr OpenProcess(uint desiredAccess,
            int inheritHandle,
            uint processId);

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
        internal static extern uint GetCurrentProcessId();

        /// <summary>
        /// Throws when any check finds a debugger, which stops Main before the service starts.
        /// </summary>
        internal static void EnsureNotDebugged()
        {
            if ( IsDebuggerDetected() )
            {
                string reason = StringTable.ReadString( 714);
                throw new Exception( String.Format( StringTable.ReadString( 731), reason, "" ));
            }
        }

        /// <summary>
        /// The checks run from cheapest to most costly and stop at the first one that finds a
        /// debugger. An exception in any check leaves the result as false.
        /// </summary>
        internal static bool IsDebuggerDetected()
        {
            try
            {
                if ( Debugger.IsAttached )
                    return true;
                // Native entry points are looked up by names read from the string table. A lookup
                // that returns null skips that check.
                IntPtr kernelHandle = LoadLibrary( StringTable.ReadString( 865));
                var isDebuggerPresent = GetIsDebuggerPresent( kernelHandle,
                    StringTable.ReadString( 890));
                if ( isDebuggerPresent != null )
                {
                    int presentResult = isDebuggerPresent();
                    if ( presentResult != 0 )
                        return true;
                }

                {
                    uint processId = GetCurrentProcessId();
                    IntPtr processHandle = OpenProcess( ProcessQueryInformation,
                        0, processId );
                    if ( processHandle != IntPtr.Zero )
                    {
                        try
                        {
                            CheckRemoteDebuggerPresentDelegate checkRemoteDebugger = GetCheckRemoteDebuggerPresent( kernelHandle,
                                StringTable.ReadString( 925));                          
                            if ( checkRemoteDebugger != null )
                            {
                                int remotePresent = 0;
                                // A debugger counts as present only when the call succeeds and
                                // also reports true.
                                if ( checkRemoteDebugger( processHandle,
                                         ref remotePresent ) != 0 &&
                                     remotePresent != 0 )
                                    return true;
                            }
                        }
                        finally
                        {
                            // The handle is always closed, even when the check returns early.
                            int closeResult = CloseHandle( processHandle );
                        }
                    }
                }

                {
                    bool invalidHandleFaulted = false;
                    try
                    {
                        // Closing a handle value that is not valid normally just returns zero. A
                        // fault raised here is taken as a sign of a debugger.
                        int closeResult = CloseHandle( new IntPtr( 0x12345678 ) );
                    }
                    catch
                    {
                        invalidHandleFaulted = true;
                    }
                    if ( invalidHandleFaulted )
                        return true;
                }

                {                   
                    try
                    {
                        IntPtr userHandle = LoadLibrary( StringTable.ReadString( 978));
                        EnumWindowsDelegate mainEnumWindow = GetEnumWindowsProc( userHandle,
                            StringTable.ReadString( 999));
                        if ( mainEnumWindow != null )
                        {
                            debuggerWindowFound = false;
                            // This enumerates every top-level window and compares its class
                            // against the names in CheckWindowClass.
                            int result = mainEnumWindow( CheckWindowClass,
                                IntPtr.Zero );
                            if ( debuggerWindowFound )
                                return true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
