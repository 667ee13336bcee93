using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Holders
{
	internal sealed class DebuggerDetector
	{
		internal const uint ProcessQueryInformation = 1024U;

		internal const uint ProcessDupHandleAccess = 64U;

		internal const int NoInheritHandle = 0;

		private static bool debuggerWindowFound;

		[DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
		internal static extern void SetLastError(uint errorCode);

		[DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
		internal static extern int CloseHandle(IntPtr handle);

		[DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
		internal static extern IntPtr OpenProcess(uint desiredAccess, int inheritHandle, uint processId);

		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
		internal static extern uint GetCurrentProcessId();

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "LoadLibrary", SetLastError = true)]
		internal static extern IntPtr LoadLibrary(string fileName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "GetProcAddress", ExactSpelling = true)]
		internal static extern DebuggerDetector.NtQueryInformationProcessProc GetNtQueryInformationProcess(IntPtr module, string procName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "GetProcAddress", ExactSpelling = true)]
		internal static extern DebuggerDetector.QueryProcessDebugPortProc GetQueryProcessDebugPort(IntPtr module, string procName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "GetProcAddress", ExactSpelling = true)]
		internal static extern DebuggerDetector.CheckRemoteDebuggerPresentProc GetCheckRemoteDebuggerPresent(IntPtr module, string procName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "GetProcAddress", ExactSpelling = true)]
		internal static extern DebuggerDetector.IsDebuggerPresentProc GetIsDebuggerPresent(IntPtr module, string procName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "GetProcAddress", ExactSpelling = true)]
		internal static extern DebuggerDetector.OutputDebugStringProc GetOutputDebugString(IntPtr module, string procName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "GetProcAddress", ExactSpelling = true)]
		internal static extern DebuggerDetector.EnumWindowsProc GetEnumWindows(IntPtr module, string procName);

		[DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "GetClassName")]
		internal static extern int GetClassName(IntPtr window, StringBuilder className, int maxCount);

		/// <summary>
		/// Called once per top-level window; sets the static flag when the window's class name
		/// matches an entry in the list.
		/// </summary>
		private static int OnEnumWindow(IntPtr window, IntPtr lParam)
		{
			var classNames = new string[]
			{
				StringResources.GetString(51346)
			};
			var windowClassName = GetWindowClassName(window);
			foreach (var className in classNames)
			{
				if (SingletonHolder0754.Invoke(windowClassName, className, true) == 0)
				{
					debuggerWindowFound = true;
					// Returning zero stops the window enumeration at the first match; one means
					// keep going.
					return 0;
				}
			}
			return 1;
		}

		internal static string GetWindowClassName(IntPtr window)
		{
			// Room for 260 characters; a longer class name is cut short by the system call.
			var stringBuilder = Tern.Invoke(260);
			GetClassName(window, stringBuilder, ProtectedSingletonHolder014.InvokeVirtual(stringBuilder));
			return AddressFormatter.InvokeVirtual(stringBuilder);
		}

		/// <summary>
		/// Throws when any detection check fires, otherwise returns without effect.
		/// </summary>
		internal static void ThrowIfDebuggerAttached()
		{
			if (IsDebuggerAttached())
			{
				string text = StringResources.GetString(51361);
				throw Holder0442.Invoke(StringFormatter.Invoke(StringResources.GetString(51378), text, ""));
			}
		}

		/// <summary>
		/// Runs a chain of checks and returns true at the first one that reports a debugger. Any
		/// exception is swallowed and reported as false, so a failing check can never stop the
		/// caller from running.
		/// </summary>
		internal static bool IsDebuggerAttached()
		{
			try
			{
				if (SingletonHolder073.Invoke())
				{
					return true;
				}
				var kernelModule = LoadLibrary(StringResources.GetString(51512));
				var isDebuggerPresent = GetIsDebuggerPresent(kernelModule, StringResources.GetString(51537));
				// The entry point may not resolve, giving null, in which case this check is simply
				// skipped.
				if (isDebuggerPresent != null && Holder0112.InvokeVirtual(isDebuggerPresent) != 0)
				{
					return true;
				}
				var pid = GetCurrentProcessId();
				// A zero handle means the process could not be opened; the remote check is then
				// skipped and detection moves on to the next test.
				var processHandle = OpenProcess(ProcessQueryInformation, 0, pid);
				if (InstanceHolder1262.Invoke(processHandle, IntPtr.Zero))
				{
					try
					{
						var checkRemoteDebuggerPresent = GetCheckRemoteDebuggerPresent(kernelModule, StringResources.GetString(51572));
						if (checkRemoteDebuggerPresent != null)
						{
							var debuggerPresent = 0;
							// Both the call's success and the out value must be nonzero; a failed
							// call leaves the out value at zero and does not count.
							if (Holder042.InvokeVirtual(checkRemoteDebuggerPresent, processHandle, ref debuggerPresent) != 0 && debuggerPresent != 0)
							{
								return true;
							}
						}
					}
					finally
					{
						// Closed in finally so the handle is released even when the check returns
						// true early.
						var _ = CloseHandle(processHandle);
					}
				}
				var flag = false;
				try
				{
					// Closing a handle value that was never opened only raises an exception in
					// this process when something is watching it, so a caught exception is treated
					// as a detection.
					var _ = CloseHandle(new IntPtr(305419896));
				}
				catch (Exception)
				{
					flag = true;
				}
				if (flag)
				{
					return true;
				}
				try
				{
					var userModule = LoadLibrary(StringResources.GetString(51625));
					var enumWindows = GetEnumWindows(userModule, StringResources.GetString(51646));
					if (enumWindows != null)
					{
						// Reset before every enumeration because the flag is static and would
						// otherwise keep a result from an earlier call.
						debuggerWindowFound = false;
						var result = Holder0632.InvokeVirtual(enumWindows, new EnumWindowCallback(OnEnumWindow),
							IntPtr.Zero);
						if (debuggerWindowFound)
						{
							return true;
						}
					}
				}
				catch (Exception)
				{
				}
				return false;
			}
			catch (Exception)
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

		internal delegate void OutputDebugStringProc([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

		internal delegate int NtQueryInformationProcessProc(IntPtr ProcessHandle, int ProcessInformationClass, ProcessBasicInformation ProcessInformation,
			uint ProcessInformationLength, out uint ReturnLength);

		internal delegate int CheckRemoteDebuggerPresentProc(IntPtr hProcess, ref int pbDebuggerPresent);

		internal delegate int QueryProcessDebugPortProc(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

		internal delegate int IsDebuggerPresentProc();

		internal delegate int EnumWindowsProc(EnumWindowCallback lpEnumFunc, IntPtr lParam);

		internal delegate int EnumWindowCallback(IntPtr wnd, IntPtr lParam);
	}
}
