/*
 * Rebuilds the child intercom list for a parent device. After the license check, it reads the
 * parent's connection details, asks each listed Axis intercom over HTTP for its system info, and
 * creates or updates one Intercom child per unit from its serial number and name. Each child's
 * attributes hold that intercom's own serialized entry.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.Collections.Generic;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace Axis2NPlugin.PluginDescription
{
    public static class Axis2NRefreshChildDevices
    {
        public static List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            // Passes false, like the other checks made after Initialize.
            Licensing.EnsureVersionLicensed(Axis2NPluginDescription.HostInterface, Axis2NPluginDescription.REQUIRED_VERSION_NUMBER, false);

            List<DeviceInfo> children = new List<DeviceInfo>();
            // The logger's verbosity comes from these details, so they must deserialize before any
            // logging.
            var intercom = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(parentInfo.Attributes);

            // Start making subconnections or no intercoms in list.
            var logger = new LoggingOracle(Axis2NPluginDescription.IntegrationName, Axis2NPluginDescription.HostInterface, intercom.LogVerbosity);
            logger.WriteToLog(LogLevel.Debug, $"Device '{parentInfo.Name}' is beginning to refresh child plugins.");
            logger.WriteToLog(LogLevel.Debug, $"Beginning to device hydrate for '{parentInfo.Name}'");

            var intercoms = intercom.AllIntercoms;
            logger.WriteToLog(LogLevel.Debug, $"Connecting to '{intercoms.Count}' axis devices.");

            foreach (var axisIntercom in intercoms)
            {
                // Each manager lasts for one request, and .Result blocks, so the intercoms are
                // queried one at a time.
                using (Axis2NHTTPManager subIntercomManager = new Axis2NHTTPManager(logger, axisIntercom, intercom))
                {
                    // Get the device name from the system info.
                    var info = subIntercomManager.SendSystemInfoRequest().Result;

                    // Make a device info so we can give back the name.
                    DeviceInfo devInfo = DeviceHelper.CreateOrUpdateChildDevice(parentInfo.ChildDevices, info.SerialNumber, info.DeviceName, DeviceType.Intercom);

                    // Put the attributes in. This is just for the editor of the sub device type.
                    devInfo.Attributes = IntegrationSerializeHelper.SerializeItem(axisIntercom);

                    // Adds one child per listed intercom, so three configured intercoms give three
                    // children when every request succeeds.
                    children.Add(devInfo);
                }
            }

            logger.WriteToLog(LogLevel.Debug, $"Finished Refreshing child devices for device '{parentInfo.Name}'.");

            logger.WriteToLog(LogLevel.Debug, $"Found '{children.Count}' devices in the config for '{parentInfo.Name}'.");
            return children;
        }
    }
}
