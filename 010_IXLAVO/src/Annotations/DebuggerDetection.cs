using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Annotations;

/// <summary>
/// Static checks that report whether a debugger is attached to the current process. Every check
/// either returns true on a hit or falls through to the next one.
/// </summary>
internal class DebuggerDetection
{
    internal const uint ProcessQueryInformationAccess = 1024u;

    internal const uint ExecuteReadWriteFlag = 64u;

    internal const int NoFlags = 0;

    /// <summary>
    /// Set only by EnumWindowsProc during one enumeration, and cleared right before each
    /// enumeration starts. Because it is static, two threads running detection at once share this
    /// flag.
    /// </summary>
    private static bool foundDebuggerWindow;

    public DebuggerDetection()
    {
    }

    /// <summary>
    /// Callback for window enumeration. Returning 0 stops enumeration after the first class-name
    /// match, and returning 1 moves on to the next window.
    /// </summary>
    private static int EnumWindowsProc(nint wnd, nint lParam)
    {
        var debuggerClassNames = new string[1] { Strings.Get(20259) };
        var className = GetWindowClassName(wnd);
        var candidates = debuggerClassNames;
        foreach (var candidate in candidates)
            if (string.Compare(className, candidate, ignoreCase: true) == 0)
            {
                foundDebuggerWindow = true;

                return 0;
            }

        return 1;
    }

    /// <summary>
    /// The 260-character buffer caps the class name that is read. A longer name is truncated by
    /// GetClassName, and the return value is ignored.
    /// </summary>
    internal static string GetWindowClassName(nint wnd)
    {
        var stringBuilder = new StringBuilder(260);
        var result = GetClassName(wnd, stringBuilder, stringBuilder.Capacity);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// The message is built from two resource strings, with an empty second format argument.
    /// </summary>
    internal static void ThrowIfDebuggerAttached()
    {
        if (IsDebuggerAttached())
        {
            var reason = Strings.Get(20274);
            throw new Exception(string.Format(Strings.Get(20291),
                reason, ""));
        }
    }

    /// <summary>
    /// Checks run from cheapest to most indirect, and the first positive one wins. Any exception
    /// from the managed or native calls is swallowed, so failure reports false rather than
    /// throwing.
    /// </summary>
    internal static bool IsDebuggerAttached()
    {
        try
        {
            if (System.Diagnostics.Debugger.IsAttached) return true;
            var libraryHandle =
                LoadLibrary(Strings.Get(20425));
            // A null result from GetProcAddress leaves the pattern unmatched, and the check is
            // skipped.
            if (GetIsDebuggerPresent(libraryHandle,
                    Strings.Get(20450)) is { } isDebuggerPresent && isDebuggerPresent() != 0)
                return true;

            var processId = GetCurrentProcessId();
            // Access mask 1024 matches ProcessQueryInformationAccess. A zero handle skips the
            // remote check.
            var processHandle = OpenProcess(1024u, 0, processId);
            if (processHandle != IntPtr.Zero)
                try
                {
                    if (GetCheckRemoteDebuggerPresent(libraryHandle, Strings.Get(20485)) is { } checkRemoteDebugger)
                    {
                        var debuggerPresent = 0;
                        // A positive result needs both a nonzero call result and a nonzero out
                        // flag.
                        if (checkRemoteDebugger(processHandle, ref debuggerPresent) != 0 && debuggerPresent != 0)
                            return true;
                    }
                }
                finally
                {
                    // The finally block closes the handle on every path, including the early
                    // return.
                    var closed = CloseHandle(processHandle);
                }

            var closeThrew = false;
            try
            {
                // The return value is ignored. Only whether this call raises an exception counts
                // as a detection.
                var invalidClosed = CloseHandle(new IntPtr(305419896));
            }
            catch
            {
                closeThrew = true;
            }

            if (closeThrew) return true;
            try
            {
                var windowLibraryHandle =
                    LoadLibrary(Strings.Get(20538));
                if (GetEnumWindows(windowLibraryHandle,
                        Strings.Get(20559)) is { } enumWindows)
                {
                    // Reset before enumerating so that a hit from an earlier call is not reported
                    // again.
                    foundDebuggerWindow = false;
                    var enumResult = enumWindows(EnumWindowsProc, IntPtr.Zero);
                    if (foundDebuggerWindow) return true;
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

    [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
    internal static extern void SetLastError(uint p0);

    [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
    internal static extern int CloseHandle(nint p0);

    [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
    internal static extern nint OpenProcess(uint p0, int p1, uint p2);

    [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
    internal static extern uint GetCurrentProcessId();

    [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
    internal static extern nint LoadLibrary(string p0);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern QueryProcessInformationDelegate GetNtQueryInformationProcess(nint p0, string p1);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern QueryDebugPortDelegate GetQueryDebugPort(nint p0, string p1);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern CheckRemoteDebuggerDelegate GetCheckRemoteDebuggerPresent(nint p0, string p1);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern IsDebuggerPresentDelegate GetIsDebuggerPresent(nint p0, string p1);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern DebugOutputDelegate GetOutputDebugString(nint p0, string p1);

    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
    internal static extern EnumWindowsDelegate GetEnumWindows(nint p0, string p1);

    [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
    internal static extern int GetClassName(nint p0, StringBuilder p1, int p2);

    [StructLayout(LayoutKind.Sequential)]
    internal class ProcessBasicInformation
    {
        internal nint Reserved1;

        internal nint PebBaseAddress;

        internal nint Reserved2;

        internal nint Reserved3;

        internal nint UniqueProcessId;

        internal nint InheritedFromUniqueProcessId;
    }

    internal delegate int QueryProcessInformationDelegate(nint ProcessHandle, int ProcessInformationClass,
        ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);

    internal delegate int CheckRemoteDebuggerDelegate(nint hProcess, ref int pbDebuggerPresent);

    internal delegate int QueryDebugPortDelegate(nint ProcessHandle, int ProcessInformationClass,
        out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

    internal delegate int IsDebuggerPresentDelegate();

    internal delegate void DebugOutputDelegate(
        [MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

    internal delegate int EnumWindowsDelegate(WindowEnumCallback lpEnumFunc, nint lParam);

    internal delegate int WindowEnumCallback(nint wnd, nint lParam);
}
