using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.MobileAccess.WebApiClientToolkits.Commands;
using System;
using System.Linq;
using IXLAVO.MobileAccess.WebApiClientToolkits;
using IXLAVO.Util;
using Sentinels;

namespace CyvoLin.PluginDescription;

/// <summary>
/// Runs one mobile-access command for a device over its cloud connection and drops that connection
/// afterwards unless it is tracked as persisted.
/// </summary>
public static class MobileAccessCommandInvoker
{
    /// <summary>
    /// Returns true for every supported command even when no active connection exists and nothing
    /// is sent; unsupported command types throw instead.
    /// </summary>
    public static bool InvokeCommand(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo, MobileAccessCommandType commandType, BaseCommand commandData)
    {
        // Deserialized once up front so the key commands below share the same credential data.
        DorteVioCredentialData credData = SerializeHelper.DeserializeItem<DorteVioCredentialData>(deviceInfo.Config);

        LoggingOracle _o = MobileAccessLoggingMessages.CreateLogToSection(MobileAccessLoggingMessages.MobileAccessLoggingTarget.Driver);

        EasyCrypto _localEasyCrypto = new EasyCrypto(new Guid("{00000000-0000-0000-0000-000000000000}"));

        switch (commandType)
        {
            case MobileAccessCommandType.SentInvites:
                // Each command only runs if the device has an entry in the active connection
                // table; otherwise it is skipped without an error.
                InvokeCommand(deviceInfo, _o, sa =>
                {
                    if (PersistedConnectionManager.ActiveConnections.TryGetValue(deviceInfo.ID, out PersistedConnectionManager.PersistedConnection c))
                    {
                        _o.Information($"Sending '{commandType}' command on '{deviceInfo.SerialNumber}'", MobileAccessLoggingMessages.MobileAccessLoggingTarget.Driver);
                        sa.SendUnsentInvitations(c.Api, c.CustomFieldDefinition, deviceInfo.ID, _o);
                    }
                });
                return true;
            case MobileAccessCommandType.SetToGlobalKey:
                InvokeCommand(deviceInfo, _o, sa =>
                {
                    if (PersistedConnectionManager.ActiveConnections.TryGetValue(deviceInfo.ID, out PersistedConnectionManager.PersistedConnection c))
                    {
                        _o.Information($"Sending '{commandType}' command on '{deviceInfo.SerialNumber}'", MobileAccessLoggingMessages.MobileAccessLoggingTarget.Driver);
                        sa.SetDeviceToGlobalKey(c.Api, credData, deviceInfo, _o);
                    }
                });
                return true;
            case MobileAccessCommandType.SetToDeviceKey:
                InvokeCommand(deviceInfo, _o, sa =>
                {
                    if (PersistedConnectionManager.ActiveConnections.TryGetValue(deviceInfo.ID, out PersistedConnectionManager.PersistedConnection c))
                    {
                        _o.Information($"Sending '{commandType}' command on '{deviceInfo.SerialNumber}'", MobileAccessLoggingMessages.MobileAccessLoggingTarget.Driver);
                        sa.UpdateGlobalEncryptionKey(c.Api, credData, deviceInfo, _localEasyCrypto, _o);
                    }

                });
                return true;
            default:
                throw new Exception($"Unsupported Command: {commandType}");
        }
    }

    /// <summary>
    /// Opens or reuses the device connection, runs the action, then disconnects only untracked
    /// devices, so persisted connections stay open for later commands.
    /// </summary>
    private static void InvokeCommand(DeviceInfo deviceInfo, LoggingOracle _o, Action<MobileAccessIntegration> action)
    {
        var sa = ConnectionManager.GetConnection(deviceInfo);

        _o.Information("Invoke Command connected to server for '" + deviceInfo.SerialNumber + "'", MobileAccessLoggingMessages.MobileAccessLoggingTarget.Driver);

        // A null action still gets the connect and disconnect steps.
        action?.Invoke(sa);

        _o.Information($"Command executed on '{deviceInfo.SerialNumber}'", MobileAccessLoggingMessages.MobileAccessLoggingTarget.Driver);
        // Checked after the action so a connection that becomes tracked during the command is not
        // torn down.
        if (!PersistedConnectionManager.IsTracked(deviceInfo.ID))
        {
            ConnectionManager.Disconnect(deviceInfo.ID);
            _o.Information("Invoke Command Disconnected from server for '" + deviceInfo.SerialNumber + "'", MobileAccessLoggingMessages.MobileAccessLoggingTarget.Driver);
        }


    }

    public static string GetDescription(this Enum  val) => MobileAccessCommandInvokerAttribute.GetDescription(val);
}
