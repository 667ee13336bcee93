using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    // The recorder SDK's interop types that the plug-in's structs, callbacks and viewer name and no
    // file declares, written from those uses alone: the enums are field types only (no member is
    // named anywhere), the payload carries the camera a notification is about.

    public enum EVAPI_EventSource { }

    public enum EVAPI_EventMonitoringTarget { }

    public enum EVAPI_ExpirationType { }

    public enum EVAPI_EventSourceIdentifier { }

    public enum EVAPI_DriveSelfTestAction { }

    public enum EVAPI_AccessControlOperatorError { }

    public enum EVAPI_IPSerialType { }

    public enum EVAPI_FontFamily { }

    public enum EVAPI_FontStyle { }

    public enum EVAPI_FontWeight { }

    public enum EVAPI_LogType { }

    public enum EVAPI_LogLevel { }

    /// <summary>The data of a notification: the camera (channel) it is about and its time (Unix seconds).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public class EVAPI_Payload
    {
        public uint camera;
        public uint time;
    }

    /// <summary>A recorder notification: its type, the port (1: the condition ended), its payload.</summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int EVAPI_CallbackDelegate(EVAPI_ParamType notifyCode, int port, EVAPI_Payload payload, uint payloadSize);

    /// <summary>A player session's notification, with the connection and the handle it was registered with.</summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int EVAPI_CallbackExDelegate(EVAPI_ParamType notifyCode, IntPtr connectionHandle, EVAPI_Payload payload, uint payloadSize, IntPtr handle);
}
