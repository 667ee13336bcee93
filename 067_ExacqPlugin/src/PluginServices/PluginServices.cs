using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PluginServices
{
    /// <summary>
    /// The recorder SDK's session calls the child refresh makes, written from their callers; the
    /// native library is the vendor's and is not shipped (ExacqPlugin.ExacqVision_Native).
    /// </summary>
    public static class ExacqNativeMethods
    {
        [DllImport("ExacqVision", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint EX_Session_GetCameraCount(IntPtr connection);

        [DllImport("ExacqVision", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint EX_Session_GetCameraIdByIndex(IntPtr connection, uint index);

        [DllImport("ExacqVision", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int EX_Session_GetCameraName(IntPtr connection, uint cameraId, StringBuilder name, uint capacity);
    }
}
