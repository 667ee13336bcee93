/*
 * Detects whether a debugger is watching the current process through a chain of checks, and
 * ThrowIfDebugged turns a positive result into an exception. IsDebuggerAttached first tries the
 * managed Debugger flag. It then tries kernel32's IsDebuggerPresent and
 * CheckRemoteDebuggerPresent, reached through delegates bound by GetProcAddress. Next it calls
 * CloseHandle on a fixed handle value and counts any exception from that call as a hit. Last, it
 * scans top-level window class names through EnumWindows. The first check that fires returns true,
 * and anything caught by the outer handler yields false. The window scan reports through a static
 * flag, so concurrent calls share it.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Scheduling
{

	internal sealed class NativeMethods
	{
		internal const uint ProcessQueryInformation = 1024u;
		internal const uint AccessMask = 64u;
		internal const int NoInheritHandle = 0;

		/// <summary>
		/// Written only by EnumWindowsCallback; IsDebuggerAttached clears it before each
		/// enumeration because a static keeps the previous run's value.
		/// </summary>
		private static bool s_debuggerWindowFound;

		[DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
		internal static extern void SetLastError(uint p0);
		[DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
		internal static extern int CloseHandle(IntPtr p0);
		[DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
		internal static extern IntPtr OpenProcess(uint p0, int p1, uint p2);
		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
		internal static extern uint GetCurrentProcessId();

		/// <summary>
		/// The GetProcAddress imports below each declare a delegate return type, so the marshaler
		/// turns the returned function pointer into that delegate directly; callers test the result
		/// for null before invoking it.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern IntPtr LoadLibrary(string p0);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern QueryInformationHandler GetNtQueryInformationProcess(IntPtr p0, string p1);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern QueryDebugPortHandler GetQueryDebugPort(IntPtr p0, string p1);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern RemoteDebuggerPresentHandler GetCheckRemoteDebuggerPresent(IntPtr p0, string p1);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern IsDebuggerPresentHandler GetIsDebuggerPresent(IntPtr p0, string p1);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern OutputDebugStringHandler GetOutputDebugString(IntPtr p0, string p1);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
		internal static extern EnumWindowsHandler GetEnumWindows(IntPtr p0, string p1);

		[DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
		internal static extern int GetClassName(IntPtr p0, StringBuilder p1, int p2);

		/// <summary>
		/// Compares each enumerated window's class name, ignoring case, against the list; on a
		/// match it sets the flag and returns 0, which stops EnumWindows, otherwise 1 continues the
		/// enumeration.
		/// </summary>
		private static int EnumWindowsCallback(IntPtr a, IntPtr b)
		{
			string[] array = new string[]
			{
"ollydbg",
			};
			string a2 = GetWindowClassName(a);
			foreach (string value in array)
			{

				if (string.Compare(a2, value, true) == 0)
				{
					s_debuggerWindowFound = true;
					return 0;
				}
			}
			return 1;
		}

		internal static string GetWindowClassName(IntPtr a)
		{
			// Class names longer than the 260-character buffer are truncated; the GetClassName
			// return value is ignored, so a failed call leaves an empty string that matches
			// nothing in the list.
			StringBuilder className = new StringBuilder(260);
			GetClassName(a, className, className.Capacity);
			return className.ToString();
		}

		internal static void ThrowIfDebugged()
		{
			if (IsDebuggerAttached())
			{
				string innerException = "";
				{
					// innerException is always empty here, so the message is the fixed sentence
					// alone.
					throw new Exception(string.Concat("You have attempted to debug or modify this software. The results could be dangerous. Please try again later.", innerException, ""));
				}
			}
		}

		internal static bool IsDebuggerAttached()
		{
			try
			{
				if (Debugger.IsAttached)
				{
					return true;
				}
				// This module handle is reused further down to look up CheckRemoteDebuggerPresent.
				IntPtr intPtr = LoadLibrary("Kernel32.dll");
				IsDebuggerPresentHandler isDebuggerPresent = GetIsDebuggerPresent(intPtr, "IsDebuggerPresent");
				if (isDebuggerPresent != null)
				{
					if (isDebuggerPresent() != 0)
					{
						return true;
					}
				}
				uint processId = GetCurrentProcessId();
				// The process handle is closed in the finally even when the check returns true
				// from inside the try.
				IntPtr intPtr2 = OpenProcess(ProcessQueryInformation, 0, processId);
				if (intPtr2 != IntPtr.Zero)
				{
					try
					{
						RemoteDebuggerPresentHandler checkRemoteDebuggerPresent = GetCheckRemoteDebuggerPresent(intPtr, "CheckRemoteDebuggerPresent");
						if (checkRemoteDebuggerPresent != null)
						{
							int result = 0;
							// Counts as detected only when the call itself succeeds (nonzero) and
							// also writes a nonzero flag.
							if (checkRemoteDebuggerPresent(intPtr2, ref result) != 0 && result != 0)
							{
								return true;
							}
						}
					}
					finally
					{
						CloseHandle(intPtr2);
					}
				}
				bool flag = false;
				try
				{
					// An ordinary failed close returns without throwing, so only an exception
					// raised by this call counts as detection.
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
				// Failures in the window scan are swallowed here and fall through to the false
				// result.
				try
				{
					IntPtr intPtr3 = LoadLibrary("User32.dll");
					EnumWindowsHandler enumWindows = GetEnumWindows(intPtr3, "EnumWindows");
					if (enumWindows != null)
					{
						s_debuggerWindowFound = false;
						// EnumWindows runs the callback synchronously, so the flag is final when
						// it is read on the next line.
						enumWindows(new NativeMethods.WindowEnumHandler(EnumWindowsCallback), IntPtr.Zero);
						if (s_debuggerWindowFound)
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

		internal delegate void OutputDebugStringHandler([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);
		internal delegate int QueryInformationHandler(IntPtr ProcessHandle, int ProcessInformationClass, NativeMethods.ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);
		internal delegate int RemoteDebuggerPresentHandler(IntPtr hProcess, ref int pbDebuggerPresent);
		internal delegate int QueryDebugPortHandler(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);
		internal delegate int IsDebuggerPresentHandler();
		internal delegate int EnumWindowsHandler(NativeMethods.WindowEnumHandler lpEnumFunc, IntPtr lParam);
		internal delegate int WindowEnumHandler(IntPtr wnd, IntPtr lParam);
	}
}
