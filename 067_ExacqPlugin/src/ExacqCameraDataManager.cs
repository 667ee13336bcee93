using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace ExacqPlugin
{
    /// <summary>The command invoker's log lines: the command asked for, and whether the recorder's connection is held.</summary>
    internal static class ExacqCameraDataManager
    {
        internal static void WriteSimpleLog(LoggingOracle log, DeviceInfo device, string command, string details) => log.LogInvokeCommand(device, command, details);

        internal static void VerifyConnection(LoggingOracle log, DeviceInfo device)
        {
            if (ExacqSDKManager.HasBeenDisconnected(device.ID))
                log.LogInvokeCommandDisconnected(device);
            else
                log.LogInvokeCommandConnected(device);
        }
    }
}
