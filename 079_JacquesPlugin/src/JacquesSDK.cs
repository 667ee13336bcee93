using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IXLAVO.Integration.Util;
using JacquesPlugin.PluginDescription;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace JacquesPlugin
{
    /// <summary>
    /// The plug-in's calls into the intercom SDK under the names its description, invoker and
    /// child refresh give them, each pointed at the helper or jccpdll.dll call that does it.
    /// </summary>
    public static class JacquesSDK
    {
        /// <summary>
        /// The version licence check the sibling plug-ins make at the same places (Licensing); the
        /// flag is true only from Initialize, where an empty licence list still lets the plug-in load.
        /// </summary>
        public static void InitialiseSDK(LoggingOracle logger, int requiredVersionNumber, bool initialisingPlugin) =>
            Licensing.EnsureVersionLicensed(JacquesPluginDescription.HostInterface, requiredVersionNumber, initialisingPlugin);

        public static void LogMessage(LoggingOracle logger, LogLevel level, string message) => logger.WriteToLog(level, message);

        public static List<JacquesQueueElement> GetRecentIntercomCallQueue(IntPtr handle, int queueSelection, JacquesPersistedConnection.JacquesConnectionDetails details) =>
            JacquesHelpers.GetCallQueue(handle, queueSelection, details);

        public static int SendCpaMessage(IntPtr handle, string path, string value, ref IntPtr result) => Jccpdll.jccpSetProperty(handle, path, value, ref result);

        public static int GetConnectionStatus(IntPtr handle) => Jccpdll.jccpIsConnected(handle);

        public static int Connect(IntPtr handle, string server) => Jccpdll.jccpInstall(handle, server);

        public static bool WaitForConnection(IntPtr handle) => JacquesPersistedConnection.WaitUntilConnected(handle);

        public static int Call(IntPtr handle, int callType, string tag) => Jccpdll.jccpCallConnect(handle, callType, tag);

        public static int AnswerCall(IntPtr handle) => Jccpdll.jccpCallAnswerNext(handle);

        public static int EndCall(IntPtr handle) => Jccpdll.jccpCallEndCurrent(handle);
    }

    /// <summary>
    /// The child refresh's session calls, pointed at the helpers that do them; the login is a
    /// jccpdll.dll call declared from its caller.
    /// </summary>
    public static class JacquesSDKWrapper
    {
        [DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Login(IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] [In] string password);

        public static bool CheckIfConnected(IntPtr handle) => Jccpdll.Jcc_HLI_GetActive(handle) == 0;

        public static string GetErrorText(int errorCode) => JacquesHelpers.GetErrorMessage(errorCode);

        public static string[][] RetrieveList(IntPtr handle, string propertyName, string[] fields) => JacquesHelpers.GetPropertyArray(handle, propertyName, fields);

        public static void CloseConnection(Guid deviceId) => JacquesSDKManager.RemoveHandle(deviceId);
    }
}
