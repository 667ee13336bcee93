/*
 * Runs mobile-access commands against a device. It first reads the device's attribute data as
 * credential settings and builds a logger at the verbosity those settings give. Each supported
 * command type is then passed as an action to a shared helper. The helper gets a
 * MobileAccessIntegration for the device, runs the action, and disconnects afterwards unless the
 * device is tracked as a persisted connection. Each action needs the API client and custom-field
 * settings of the device's persisted connection, so it does its work only when one exists for the
 * device ID.
 */
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integration.Util;
using System;
using System.Linq;
using IXLAVO.MobileAccess.WebApiClientToolkits;
using IXLAVO.Util;
using Sentinels;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace CyvoLin.PluginDescription;

public static class MobileAccessCommandInvoker
{
    public static bool InvokeCommand(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo, MobileAccessCommandType commandType, BaseCommand commandData)
    {
        // The deserialized settings supply the logger's verbosity and are also handed to both
        // key-changing commands.
        DorteVioCredentialData credData = SerializeHelper.DeserializeItem<DorteVioCredentialData>(deviceInfo.Attributes);

        LoggingOracle _o = new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)credData.Details.LogVerbosity);

        EasyCrypto _localEasyCrypto = new EasyCrypto(new Guid("{00000000-0000-0000-0000-000000000000}"));

        // Each supported case returns true once the helper has run, whether or not a persisted
        // connection was found. Any other command type throws.
        switch (commandType)
        {
            case MobileAccessCommandType.SentInvites:
                InvokeCommand(deviceInfo, _o, sa =>
                {
                    // Without an active persisted connection for this device ID, the action logs
                    // nothing and sends nothing.
                    if (PersistedConnectionManager.ActiveConnections.TryGetValue(deviceInfo.ID, out PersistedConnectionManager.PersistedConnection c))
                    {
                        _o.WriteToLog(LogLevel.Information, $"Sending '{commandType}' command on '{deviceInfo.Name}'");
                        sa.SendUnsentInvitations(c.IntegritiApi, c.EmailAddressCustomField, deviceInfo.ID, _o);
                    }
                });
                return true;
            case MobileAccessCommandType.SetToGlobalKey:
                InvokeCommand(deviceInfo, _o, sa =>
                {
                    if (PersistedConnectionManager.ActiveConnections.TryGetValue(deviceInfo.ID, out PersistedConnectionManager.PersistedConnection c))
                    {
                        _o.WriteToLog(LogLevel.Information, $"Sending '{commandType}' command on '{deviceInfo.Name}'");
                        sa.SetDeviceToGlobalKey(c.IntegritiApi, credData, deviceInfo, _o);
                    }
                });
                return true;
            case MobileAccessCommandType.SetToDeviceKey:
                InvokeCommand(deviceInfo, _o, sa =>
                {
                    if (PersistedConnectionManager.ActiveConnections.TryGetValue(deviceInfo.ID, out PersistedConnectionManager.PersistedConnection c))
                    {
                        _o.WriteToLog(LogLevel.Information, $"Sending '{commandType}' command on '{deviceInfo.Name}'");
                        // Only this command receives the local EasyCrypto instance.
                        sa.UpdateGlobalEncryptionKey(c.IntegritiApi, credData, deviceInfo, _localEasyCrypto, _o);
                    }

                });
                return true;
            default:
                throw new Exception($"Unsupported Command: {commandType}");
        }
    }

    /// <summary>
    /// The connection comes from ConnectionManager and is torn down here only when
    /// PersistedConnectionManager does not track the device, so tracked connections stay open
    /// across commands.
    /// </summary>
    private static void InvokeCommand(DeviceInfo deviceInfo, LoggingOracle _o, Action<MobileAccessIntegration> action)
    {
        var sa = ConnectionManager.GetConnection(deviceInfo);

        _o.WriteToLog(LogLevel.Information, "Invoke Command connected to server for '" + deviceInfo.Name + "'");

        // The null-conditional call means a null action still connects, logs and possibly
        // disconnects.
        action?.Invoke(sa);

        _o.WriteToLog(LogLevel.Information, $"Command executed on '{deviceInfo.Name}'");
        if (!PersistedConnectionManager.IsTracked(deviceInfo.ID))
        {
            ConnectionManager.Disconnect(deviceInfo.ID);
            _o.WriteToLog(LogLevel.Information, "Invoke Command Disconnected from server for '" + deviceInfo.Name + "'");
        }


    }

    /// <summary>
    /// Extension method available on any enum value, returning whatever
    /// EnumDescriptionTypeConverter reports for it.
    /// </summary>
    public static string GetDescription(this Enum  val) => EnumDescriptionTypeConverter.GetEnumDescription(val);
}
