using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    // The managed declarations of the recorder SDK's connection calls, written from their callers
    // (ExacqSDKManager). The native library is the vendor's and is not part of the code base: where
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
}
