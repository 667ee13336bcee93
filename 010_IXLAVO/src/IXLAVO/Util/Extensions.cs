using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace IXLAVO.Util
{
  /// <summary>
  /// Holds serial port helpers built on the Win32 CreateFile call.
  /// </summary>
  public static class Extensions
  {
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    internal static extern Microsoft.Win32.SafeHandles.SafeFileHandle CreateFile(string lpFileName,
      int dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes, int dwCreationDisposition,
      int dwFlagsAndAttributes, IntPtr hTemplateFile);

    /// <summary>
    /// Determines if a serial port is currently available (not already in-use)
    /// </summary>
    public static bool COMFree(this string _COM)
    {
      //if there isn't even a port, who cares
      if (System.IO.Ports.SerialPort.GetPortNames().Any(a => String.Compare(a, _COM, ignoreCase: true) == 0) == false)
        return false;

      //setup vars
      Microsoft.Win32.SafeHandles.SafeFileHandle SerialPortHandle = null;
      // Read and write access together; unchecked because the value exceeds int.MaxValue.
      var GENERIC_READ_WRITE = unchecked((int) 0xC0000000);
      var FILE_FLAG_OVERLAPPED = 0x40000000;

      //attempt to connect to the given port
      var connectTask = new Action(() =>
        SerialPortHandle = CreateFile(@"\\.\" + _COM, GENERIC_READ_WRITE, 0, IntPtr.Zero, 3, FILE_FLAG_OVERLAPPED,
          IntPtr.Zero)).BeginInvoke(null, null);

      //the port did not answer in time
      if (connectTask.AsyncWaitHandle.WaitOne(100) == false)
      {
        //close the handle once the background open finally completes
        System.Threading.ThreadPool.RegisterWaitForSingleObject(connectTask.AsyncWaitHandle,
          (state, timedOut) => { if (SerialPortHandle != null) SerialPortHandle.Close(); }, null, -1, true);
        return false;
      }

      if (SerialPortHandle == null || SerialPortHandle.IsInvalid) //failure to open port
        return false;

      //immediately close handle 
      SerialPortHandle.Close();

      //successfully connected (semi-successfully because permissions are still a thing)
      //now, if it fails, it's somebody elses port
      return true;
    }
  }
}
