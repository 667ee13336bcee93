using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    // The managed declarations of the recorder SDK's calls, written from their callers (the SDK
    // manager, the viewer, the command invoker); the entry points are the names they are called by. The native library is the vendor's and is not part of the code base: where
    // it is absent, each call throws DllNotFoundException, so no recorder is ever reached.

    internal static class ExacqVision_Native
    {
        internal const string Library = "ExacqVision";

        /// <summary>The text the SDK manager's device logs are named with.</summary>
        internal const string LogDriverPrefix = "ExacqVision";

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr EVAPI_AllocConnection();

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int EVAPI_ConnectionCreate(IntPtr connection, string address, ushort port);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EVAPI_GetConnectionHandle(IntPtr connection, int index);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EVAPI_DeleteConnection(IntPtr connection);

        // The persisted connection's calls (ExacqSDKManager's Exacq_* wrappers).
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EVAPI_GetServerTimeZoneMinutes(IntPtr connection);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EVAPI_RegisterNotify(IntPtr connection, EVAPI_CallbackDelegate callback);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EVAPI_IsChannelConnected(IntPtr connection, uint channel);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EVAPI_Poll(IntPtr connection, int timeoutMs);
    }

    /// <summary>The SDK's connection context set-up: the login the connection is made with.</summary>
    internal static class EVAPI_Ctx_init_Native
    {
        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int EVAPI_ConnectionInit(IntPtr connection, string userName, string password);
    }

    /// <summary>The SDK's connection context release.</summary>
    internal static class EVAPI_Ctx_free_Native
    {
        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void EVAPI_ConnectionDestruct(IntPtr connection);
    }

    /// <summary>The viewer's session: opened on the recorder the camera's settings name.</summary>
    internal static class EVSoapWrapper
    {
        [DllImport(ExacqVision_Native.Library, EntryPoint = "EVAPI_Open", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr Open(string address, ushort port, string userName, string password);

        internal static IntPtr EVAPI_Open(IXLAVO.Integration.Util.LoggingOracle log, string settings, ExacqRecorderData recorderData)
        {
            log.WriteToLog(IXLAVO.Logging.LogLevel.Debug, "Opening a session on " + recorderData.Address + ":" + recorderData.Port);
            return Open(recorderData.Address, recorderData.Port, recorderData.Username, recorderData.Password);
        }
    }

    /// <summary>The player session's calls: the native player window, its callback and play speed.</summary>
    internal static class NativeMethods
    {
        [Flags]
        internal enum SetWindowPosFlags : uint
        {
            SWP_SHOWWINDOW = 0x0040,
        }

        [DllImport("user32.dll")]
        internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags flags);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EVAPI_SetCallback(IntPtr session, EVAPI_CallbackExDelegate callback, IntPtr handle);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr EVAPI_CreatePlayer(IntPtr session, IntPtr parentWindow, int flags);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EVAPI_PlayStart(IntPtr session, int speed);
    }

    /// <summary>The player session's per-camera calls: stream, search, PTZ and the camera's PTZ set-up.</summary>
    internal static class EvWrapper
    {
        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EV_SetStream(IntPtr session, uint camera, int live);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EV_VideoAreaAutoUpdate(IntPtr session, int intervalMs);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EV_StoredVideoSearchRange(IntPtr session, uint camera, ref int begin, ref int end);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EV_ClientStreamOption(IntPtr session, uint camera);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EV_VideoAreaPtz(IntPtr session, uint camera, int pan, int tilt);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EV_VideoAreaZoom(IntPtr session, uint camera, int zoom);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EV_VideoAreaBrarozo(IntPtr session, uint camera, int brarozo);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EV_VideoAreaFocus(IntPtr session, uint camera, int focus);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EV_DigitalPtzSetView(IntPtr session, uint camera, uint view);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int EV_SetHost(IntPtr session, uint camera, string host);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int EV_SetEncoder(IntPtr session, uint camera, string encoder);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int EV_SetDevice(IntPtr session, uint camera, string device);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int EV_SetButtons(IntPtr session, uint camera, string buttons);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int EV_SetPtzTelemetry(IntPtr session, uint camera, string telemetry);
    }

    /// <summary>The command invoker's calls: a device of the connection by its data source, its custom command, a PTZ preset.</summary>
    internal static class crsdk
    {
        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CRGetConnectionHandleFromConnectString(IntPtr connection, uint camera);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int MovePTZToPreset(IntPtr connection, uint camera, uint preset);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint CRGetNumDevicesInConnection(IntPtr connection);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CRGetDeviceIdInConnection(IntPtr connection, uint index);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int CRGetDeviceDataSourceInConnection(IntPtr connection, uint deviceId, System.Text.StringBuilder dataSource, uint capacity);

        [DllImport(ExacqVision_Native.Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CRSendCustomCommandToDevice(IntPtr connection, uint deviceId, int command);
    }
}
