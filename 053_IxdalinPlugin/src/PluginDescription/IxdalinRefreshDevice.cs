using System.Collections.Generic;
using System.Linq;
using Ixdalin.Vms.SDK;
/*** PLUGIN SDK STUFF ***/
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IxdalinPlugin.PluginDescription
{
    using IXLAVO.Integration.Util;

    /// <summary>
    /// Refresh device information
    /// </summary>
    public static class IxdalinRefreshDevice
    {
        /// <summary>
        /// Refreshes the device (does a compleat sync).
        /// </summary>
        public static void RefreshDevice(DeviceInfo deviceInfo)
        {
            // Refreshes the device state as a whole
            // This is called to refresh the overall device (including children) so we need to sync our parent device with any changes it may need

            // Get the object that describes the device
            var recorderData = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(deviceInfo.Attributes) ?? new IxdalinRecorderData();
            var dgvLogger = new LoggingOracle(IxdalinPluginDescription.IntegrationName, IxdalinPluginDescription.HostInterface,
                recorderData.DeviceConfigurationAttributes.LogVerbosity);
            dgvLogger.LogRefreshDevice(deviceInfo);

            //Device info may not have username and password.   Pick it up from persisted connection if it exists...
            IxdalinPersistedConnection.IxdalinConnectionDetails r_bcd;
            RemoteServerApi rApi;
            // A live persisted connection for this address is reused because the stored device
            // info may lack the username and password.
            if (IxdalinPersistedConnection.s_activePersistedConnections
                    .TryGetValue(deviceInfo.ID, out r_bcd) &&
                (r_bcd?.ServerApi != null))
                rApi = r_bcd.ServerApi;
            else
                rApi = new RemoteServerApi(
                    $"http://{recorderData.DeviceConfigurationAttributes.ServerAddress}:{recorderData.DeviceConfigurationAttributes.ReplayPort}/RemoteServerApi/v1",
                    recorderData.DeviceConfigurationAttributes.Username,
                    recorderData.DeviceConfigurationAttributes.Password);

            dgvLogger.LogRefreshDeviceConnected(deviceInfo);
            recorderData.EventTypes.Clear();
            // The event type list is replaced as a whole, so types removed on the recorder
            // disappear here too.
            recorderData.EventTypes = rApi.EventManager.GetAllEventTypes().ToList();
            // Only the serialized attributes carry the new list back; without this assignment the
            // refresh would be lost.
            deviceInfo.Attributes = IntegrationSerializeHelper.SerializeItem(recorderData);

            dgvLogger.WriteToLog(IXLAVO.Logging.LogLevel.Debug, "Number of event types found: " + recorderData.EventTypes.Count);
        }
    }
}
