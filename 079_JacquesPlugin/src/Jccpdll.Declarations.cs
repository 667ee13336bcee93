using System;
using System.Runtime.InteropServices;

namespace JacquesPlugin
{
    /// <summary>
    /// The jccpdll.dll entry points that the plug-in's other files call under the intercom server
    /// link's own names (Jcc_HLI_*) and the property/queue helpers' names (Jccpdll_*), which the
    /// raw declarations in Jccpdll.cs do not hold: declared from their callers. Those whose
    /// callback type names a raw declaration go through it.
    /// </summary>
    public partial class Jccpdll
    {
        /// <summary>0 while the link to the intercom server is up (jccpIsConnected).</summary>
        public static int Jcc_HLI_GetActive(IntPtr hjccp) => jccpIsConnected(hjccp);

        [DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Jcc_HLI_Start(IntPtr hjccp, int port);

        [DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Jcc_HLI_Subscribe(IntPtr hjccp, [MarshalAs(UnmanagedType.LPStr)] [In] string name, [MarshalAs(UnmanagedType.LPStr)] [In] string value, ref IntPtr phsubscription);

        public static int Jcc_HLI_SetServerStatus(IntPtr hjccp, SetServerStatusHandler_CALLBACK handler) => jccpSetServerStatusHandlerEx(hjccp, handler);

        public static int Jcc_HLI_SetState(IntPtr hjccp, SetStateHandler_CALLBACK handler) => jccpSetStateHandlerEx(hjccp, handler);

        public static int Jcc_HLI_SetTagNotify(IntPtr hjccp, SetTagNotifyHandler_CALLBACK handler) => jccpSetTagNotifyHandlerEx(hjccp, handler);

        public static int Jcc_HLI_SetEndpointEvent(IntPtr hjccp, SetEndpointEventHandler_CALLBACK handler) => jccpSetEndpointEventHandlerEx(hjccp, handler);

        public static int Jcc_HLI_SetSiteEvent(IntPtr hjccp, SetSiteEventHandler_CALLBACK handler) => jccpSetSiteEventHandlerEx(hjccp, handler);

        public static int Jcc_HLI_SetCallNotify(IntPtr hjccp, SetCallNotifyHandler_CALLBACK handler) => jccpSetCallNotifyHandlerEx(hjccp, handler);

        public static int Jcc_HLI_SetCall(IntPtr hjccp, SetCallHandler_CALLBACK handler) => jccpSetCallHandlerEx(hjccp, handler);

        public static int Jccpdll_SetPropertyResultHandler(IntPtr hjccp, SetPropertyResultHandler_CALLBACK handler) => jccpSetPropertyResultHandlerEx(hjccp, handler);

        [DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Jccpdll_FindPropertyHandle(IntPtr hjccp, [MarshalAs(UnmanagedType.LPStr)] [In] string name, ref IntPtr phproperty);

        [DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Jccpdll_GetPropertyAsString(IntPtr hjccp, IntPtr hproperty, IntPtr buffer, int bufferLength);

        [DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Jccpdll_FindQueueHandle(IntPtr hjccp, int jccp_queue_selection, out IntPtr phqueue);

        [DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Jccpdll_GetQueueLength(IntPtr hqueue, out int length);

        [DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Jccpdll_GetCallHandle(IntPtr hqueue, int bufferLength, out IntPtr hcall, out int isValid);

        [DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Jccpdll_GetCallPropertyAsString(IntPtr hjccp, IntPtr hcall, [MarshalAs(UnmanagedType.LPStr)] [In] string propertyName, IntPtr buffer, int bufferLength);
    }

    /// <summary>
    /// The SDK manager's session calls under its own names, pointed at the raw jccpdll.dll
    /// declarations that take and give the same: allocate, install on the server, connected state,
    /// remove. The raw install takes the server alone, so the client name is not passed on.
    /// </summary>
    internal static class NativeMethods
    {
        internal static IntPtr IrMainCreate() => Jccpdll.jccpAllocateHandle();

        internal static int IrMainConnect(IntPtr handle, string clientName, string server) => Jccpdll.jccpInstall(handle, server);

        internal static int IrMainGetState(IntPtr handle) => Jccpdll.jccpIsConnected(handle);

        internal static void IrMainDestroy(IntPtr handle) => Jccpdll.jccpRemove(handle);
    }

    /// <summary>
    /// Call proxy of Jccpdll's static constructor: before any native call it loads the library the
    /// (hidden) string names. The call site shows only a string taken before the first native call;
    /// loading the native library is the one step such a constructor needs.
    /// </summary>
    internal static class InstanceHolder054
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string path);

        internal static void c6d42727a81d8ac7743b18d76d716f596(string library) => LoadLibrary(library);
    }
}
