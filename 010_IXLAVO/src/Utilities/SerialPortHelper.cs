/*
 * Checks whether a named serial port is both listed by the system and openable, by opening it
 * through the Win32 CreateFile call with a 100 ms limit.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
namespace Utilities
{
	public static class SerialPortHelper
	{
		[DllImport("kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern
			SafeFileHandle CreateFile(string fileName,
				[MarshalAs(UnmanagedType.U4)] int desiredAccess,
				[MarshalAs(UnmanagedType.U4)] int shareMode,
				IntPtr securityAttributes,
				[MarshalAs(UnmanagedType.U4)] int creationDisposition,
				[MarshalAs(UnmanagedType.U4)] int flags,
				IntPtr templateFile);

		public static bool IsPortAvailable(string portName)
		{
			var serialDevices = System.IO.Ports.SerialPort.GetPortNames();

			// Port names are matched case-insensitively, so com3 matches COM3.
			if (!serialDevices.Any(deviceName => string.Compare(deviceName, portName, true) == 0))
			{
				// 设备没有插入
				return false;
			}

			uint GENERIC_READ = 0x80000000;
			uint GENERIC_WRITE = 0x40000000;
			uint OPEN_EXISTING = 0x03;
			uint FILE_FLAG_OVERLAPPED = 0x40000000;

			SafeFileHandle handle = null;

			// The open runs asynchronously through BeginInvoke so a blocking device cannot hold
			// the check past the wait below.
			var t = new Action(() =>
		 {
			 // The \\.\ prefix opens the port by device name; share mode 0 requests exclusive
			 // access, so a port already in use gives an invalid handle.
			 handle = CreateFile(@"\\.\" + portName, unchecked((int)(GENERIC_READ | GENERIC_WRITE)), 0, IntPtr.Zero, Convert.ToInt32(OPEN_EXISTING), Convert.ToInt32(FILE_FLAG_OVERLAPPED), IntPtr.Zero);
		 });

			var taskResult = t.BeginInvoke(null, null);
			if (taskResult.AsyncWaitHandle.WaitOne(100))
			{
				//操作已完成
				if (handle.IsInvalid)
				{
				 // 无效的值表示打开失败
				 return false;
				}
			}
			//operation still in progress, like-if Arduino cannot respond.
			if (handle != null)
				handle.Close();
			return true;
		}
	}
}
