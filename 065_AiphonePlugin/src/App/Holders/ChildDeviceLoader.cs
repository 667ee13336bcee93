/*
 * Builds the station child devices of an intercom controller: it reads the controller's saved
 * settings, connects to the master station with those credentials, and turns each station returned
 * into a Station device whose attributes hold that serialized station. The logger uses the
 * plugin's static host interface, so the plugin must be initialized first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using AiphonePlugin;
using AiphonePlugin.PluginDescription;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace App.Holders
{
    internal class ChildDeviceLoader
    {
        public ChildDeviceLoader()
        {
        }

        public static List<DeviceInfo> LoadChildDevices(DeviceInfo parentInfo)
        {
            List<DeviceInfo> devices = new List<DeviceInfo>();
            AiphoneIntercomData intercomData = IntegrationSerializeHelper.DeserializeItem<AiphoneIntercomData>(parentInfo.Attributes);
            // Parent attributes must deserialize to intercom data, because its fields are read
            // here without a null check.
            LoggingOracle logger = new LoggingOracle(AiphonePluginDescription.IntegrationName, AiphonePluginDescription.HostInterface, intercomData.LogVerbosity);
            logger.LogRefreshingChildDevices(parentInfo);
            AiphoneStationDetails connectionDetails = new AiphoneStationDetails
            {
                IPAddress = intercomData.MasterStationAddress,
                Username = intercomData.Username,
                Password = intercomData.Password,
                UseHttps = intercomData.UseHttps
            };
            Trace.WriteLine(ResourceTable.ReadString(9864) + intercomData.MasterStationAddress);
            List<AiphoneStationDetails> stations = new List<AiphoneStationDetails>();
            // The using block disposes the CGI manager as soon as the station list is fetched,
            // before any device is built.
            using (AiphoneCGIManager cgiManager = new AiphoneCGIManager(logger, connectionDetails))
            {
                stations = cgiManager.RetrieveStations();
            }
            logger.LogRefreshChildDevicesNumRetrieved(parentInfo, stations.Count);
            foreach (AiphoneStationDetails station in stations)
            {
                // A null station name is passed on as an empty string.
                DeviceInfo device = DeviceHelper.CreateOrUpdateChildDevice(parentInfo.Children, station.StationNumber, station.StationName ?? "", DeviceType.Station);
                device.Attributes = IntegrationSerializeHelper.SerializeItem(station);
                devices.Add(device);
            }
            logger.LogRefreshChildDevicesChanges(parentInfo, parentInfo.Children, devices);
            return devices;
        }
    }
}
