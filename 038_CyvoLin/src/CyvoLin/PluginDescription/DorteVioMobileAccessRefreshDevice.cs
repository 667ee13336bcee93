using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Logging;
using IXLAVO.Integration.Util;
using Sentinels;

namespace CyvoLin.PluginDescription
{
    public static class DorteVioMobileAccessRefreshDevice
    {
        /// <summary>
        /// Links the device to the mobile access service when needed, then reports the connection's
        /// authentication status.
        /// </summary>
        public static void RefreshDevice(DeviceInfo device)
        {
            var deviceProperties = IXLAVO.Util.SerializeHelper.DeserializeItem<DorteVioCredentialData>(device.Attributes);
            LoggingOracle log = new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)deviceProperties.Details.LogVerbosity);
            // This links when no linked system ID is stored or when a connection code has been
            // entered. A device that has an ID but no code counts as already linked.
            if (string.IsNullOrWhiteSpace(deviceProperties.Details.AcsId)
                || (!string.IsNullOrWhiteSpace(deviceProperties.Details.AcsId) && !string.IsNullOrWhiteSpace(deviceProperties.Details.ConnectionCode)))
            {
                var details = deviceProperties.Details;
                // Reached with no linked system ID and no code, so there is nothing to link with.
                if (string.IsNullOrWhiteSpace(details.ConnectionCode))
                {
                    throw new Exception("Please enter the DorteVio Mobile Access connection code.");
                }

                // Only external readers have these settings: they support mobile credentials only,
                // and only the credential key can be edited.
                if (device is ExternalReaderDeviceInfo ext)
                {
                    ext.SupportedExternalCredentialTypes = ExternalCredentialType.Mobile;
                    ext.CredentialFormatMode = IntegratedDevicePropertySupportMode.ReadOnly;
                    ext.CredentialKeyMode = IntegratedDevicePropertySupportMode.ReadWrite;
                    ext.TimingAndActivationMode = IntegratedDevicePropertySupportMode.ReadOnly;
                    ext.CredentialTypeMode = IntegratedDevicePropertySupportMode.ReadOnly;
                    ext.AuthenticationModeMode = IntegratedDevicePropertySupportMode.ReadOnly;
                    ext.AccessControlMode = IntegratedDevicePropertySupportMode.ReadOnly;
                }

                var link = new MobileAccessIntegration(log).CreateLink(device.ID, details);
                // The stored link details are replaced with the values the service returned, so
                // the next refresh sees a linked system ID and skips relinking unless a code is
                // entered again.
                details.AcsId = link.AcsId.ToString();
                details.AcsApiKey = link.ApiKey;
                details.EncryptionKeyNumber = link.EncryptionKeyNumber;
                // A device on the global key keeps it; otherwise the link's key is stored.
                if (!details.UsingGlobalEncryptionKey)
                {
                    details.EncryptionKey = link.EncryptionKey;
                }

                details.CustomerSystemName = link.CustomerSystemName;
                // The connection code is cleared once the link is made.
                details.ConnectionCode = string.Empty;
                deviceProperties.Details = details;
                // The details are serialized back into ExtendedProperties, which is where these
                // changes are kept on the device.
                device.Attributes = IXLAVO.Util.SerializeHelper.SerializeItem<DorteVioCredentialData>(deviceProperties);
                log.WriteToLog(LogLevel.Application, $"Integrated System linked to DorteVio Mobile Access Server for '{device}'");
            }
            else
            {
                log.WriteToLog(LogLevel.Application, $"Integrated System already linked to DorteVio Mobile Access Server for '{device}'");
            }

            // This runs on every refresh, even when the device was already linked, so the
            // authentication status is always reported.
            var link2 = ConnectionManager.GetConnection(device);
            log.WriteToLog(LogLevel.Application, $"Refresh Device connected to server for '{device}'");
            link2.ReportAuthenticationStatus(device);

            // Connections opened only for this refresh are closed, and tracked ones stay open.
            if (!PersistedConnectionManager.IsTracked(device.ID))
            {
                ConnectionManager.Disconnect(device.ID);
                log.WriteToLog(LogLevel.Application, $"Refresh Device disconnecting from server for '{device}'");
            }

            log.WriteToLog(LogLevel.Application, $"Refreshed Device for '{device}'");
        }
    }
}
