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
            var recorderData = deviceInfo.Attributes.DeserializeItem<IxdalinRecorderData>();
            var dgvLogger = new LoggingOracle(nameof(IxdalinRefreshDevice), nameof(RefreshDevice),
                recorderData.IntegrationData.GetStrMacAddress());
            dgvLogger.LogDebug(deviceInfo);

            //Device info may not have username and password.   Pick it up from persisted connection if it exists...
            IxdalinPersistedConnection.IxdalinConnectionDetails r_bcd;
            RemoteServerApi rApi;
            // A live persisted connection for this address is reused because the stored device
            // info may lack the username and password.
            if (IxdalinPersistedConnection.s_activePersistedConnections
                    .TryGetValue(deviceInfo.Id, out r_bcd) &&
                (r_bcd?.RApi != null))
                rApi = r_bcd.RApi;
            else
                rApi = new RemoteServerApi(
                    $"http://{recorderData.IntegrationData.NetworkAddress}:{recorderData.IntegrationData.IxdalinWebPort}",
                    recorderData.IntegrationData.Username,
                    recorderData.IntegrationData.Password);

            dgvLogger.LogDebug(deviceInfo);
            recorderData.EventTypes.Clear();
            // The event type list is replaced as a whole, so types removed on the recorder
            // disappear here too.
            recorderData.EventTypes = rApi.EventManager.GetAllEventTypes().ToList();
            // Only the serialized attributes carry the new list back; without this assignment the
            // refresh would be lost.
            deviceInfo.Attributes = recorderData.SerializeItem();

            dgvLogger.LogDebug(deviceInfo,
                new Dictionary<string, int>() {{"Number of event types found", recorderData.EventTypes.Count}});
        }
    }
}
