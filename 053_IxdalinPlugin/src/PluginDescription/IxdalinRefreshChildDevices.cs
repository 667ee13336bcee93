/*
 * Builds the list of camera child devices for a recorder from its serialized attributes. It
 * connects through IxdalinSDKManager and waits until configuration sync finishes before reading
 * cameras. For each camera, the shared s_videoSdkDevices table may supply a ProgID; the camera is
 * then probed through the VideoSDK connector to list its video inputs. Each input becomes a child
 * device whose stored attributes are merged with any earlier values. The video SDK is shut down
 * once all cameras are processed, and the result is compared with the parent's existing children.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;
using System.Threading;
using Ixdalin.Vms.CameoSdk;
using Ixdalin.VideoSDK.Device;
using Ixdalin.VideoSDK.GCALib;
/*** PLUGIN SDK STUFF ***/
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DeviceInfo = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo;

namespace IxdalinPlugin.PluginDescription
{
    using IXLAVO.Integration.Util;

    /// <summary>
    /// Stateless entry point; all state it relies on lives in IxdalinSDKManager's static members.
    /// </summary>
    public static class IxdalinRefreshChildDevices
    {
        /// <summary>
        /// Return all camera video inputs of the recorder as child devices.
        /// </summary>
        public static List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            Trace.WriteLine("Called RefreshChildDevices");

            var childDevices = new List<DeviceInfo>();
            //get recorder model data
            var recorderData = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(parentInfo.Attributes) ?? new IxdalinRecorderData();
            // The logger's verbosity comes from the recorder's attributes, which fall back to
            // defaults when they cannot be deserialized.
            var dgvLogger = new LoggingOracle(IxdalinPluginDescription.IntegrationName, IxdalinPluginDescription.HostInterface,
                recorderData.DeviceConfigurationAttributes.LogVerbosity);
            // Used twice below: as the ProgId fallback when no VideoSDK ProgID is found, and as
            // the Model value that may be replaced by a PTZ path.
            const string defaultModel =
                "IxdalinRecorder"; //defaults the model to Ixdalin.  Will try to detect model from device description
            dgvLogger.LogRefreshingChildDevices(parentInfo);

            var sdk = IxdalinSDKManager.EnsureRecorderConnected(parentInfo, "", false);

            Trace.WriteLine("Attempting to get Server Devices");
            dgvLogger.LogRefreshChildDevicesConnected(parentInfo);
            // Before accessing Config files we must ensure the configuration has been synchronised
            IxdalinSDKManager.WaitForServerConnection();
            // Polls once a second with no timeout, so the refresh blocks for as long as the
            // configuration stays in its initializing state.
            while (IxdalinSDKManager.IsInitializingConfiguration())
            {
                Trace.WriteLine("Waiting For Config Sync....");
                Thread.Sleep(1000);
            }

            //Get all cameras in SDK
            var cameras = sdk.DeviceManager.GetDevices<ICamera>();
            Trace.WriteLine("Got Cameras");
            dgvLogger.LogRefreshChildDevicesNumRetrieved(parentInfo, cameras.Count());
            //connect to device to get all VideoInputs
            DeviceConnectorClass deviceConn = new Ixdalin.VideoSDK.Device.DeviceConnectorClass();
            // A single DeviceConnectorClass is shared by every camera in this loop.
            foreach (var device in cameras)
            {
                Trace.WriteLine(
                    $"NetworkAddress: {device.NetworkAddress}, DisplayName: {device.DisplayName}, Item: {device.Id}, LogicalNumber:{device.LogicalNumber}");
                var uriNetworkAddress = IxdalinSDKManager.AddressToUri(device.NetworkAddress);
                // A camera whose address yields no Uri is skipped entirely, so it gets no child
                // device at all, not even input 1.
                if (uriNetworkAddress == null) continue;
                string progId = "";
                var videoInputs = new Dictionary<int, string>
                {
                    [1] = device.DisplayName
                };
                // Any failure in the VideoSDK lookup or connect is logged. The camera still falls
                // through to the loop below with whatever inputs were collected, at least input 1.
                try
                {
                    Ixdalin.VideoSDK.Device.DeviceInfo deviceInfo;
                    progId = IxdalinSDKManager.s_videoSdkDevices.TryGetValue(uriNetworkAddress.Host, out deviceInfo)
                            ? deviceInfo.ProgID
                            : "";

                    if (!String.IsNullOrWhiteSpace(progId))
                    {
                        //NOTE:  We use VIDEO SDK Here to get a list of devices and do special connection if required.
                        Trace.WriteLine(
                            $"Successfully Got VideoSDK :" +
                            $"deviceInfo.Name {deviceInfo.Name}, " +
                            $"deviceInfo.IPAddress {deviceInfo.IPAddress}, " +
                            $"deviceInfo.URI {deviceInfo.URL}, " +
                            $"deviceInfo.Type {deviceInfo.Type}");
                        //Check for IPAddress squashing by Ixdalin SDK when connecting via serial port interface.
                        //search and replace the IpAddress used by the ixdalin sdk with the original if any components match
                        if (deviceInfo != null)
                        {
                            if (deviceInfo.URL != null)
                            {
                                // Replacing the Uri here changes the host compared against stored
                                // attributes and the path used as Model further down.
                                uriNetworkAddress = new Uri(deviceInfo?.URL);
                                Trace.WriteLine("URl Address Absolute URI = "
                                                + uriNetworkAddress.AbsoluteUri
                                                + "  Absolute Path = "
                                                + uriNetworkAddress.AbsolutePath);
                            }
                        }

                        // Connects to the VideoSDK URL when there is one, otherwise to the
                        // camera's own network address.
                        var proxy = deviceConn.Connect(deviceInfo?.URL ?? device.NetworkAddress, progId);
                        Trace.WriteLine($"Connection State = {proxy.ConnectionState}");
                        if ((proxy.ConnectionState == ConnectResultEnum.CONNECTED) ||
                            (proxy.ConnectionState == ConnectResultEnum.ALREADY_CONNECTED))
                        {
                            if (proxy.VideoInputs != null)
                            {
                                // VideoInputs is numbered from 1, as the viewer reads it by
                                // LogicalNumber; input 1 always exists from the camera display
                                // name and is overwritten here when the proxy reports one.
                                for (var i = 1; i <= proxy.VideoInputs.Count; i++)
                                {
                                    videoInputs[i] = proxy.VideoInputs[i].Name;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    dgvLogger.WriteExceptionToLog(IXLAVO.Logging.LogLevel.Error, $"Error when Getting video feeds of camera = {device?.DisplayName}",
                        ex);
                }

                foreach (var input in videoInputs)
                {
                    // The id combines server id, device id and input key, so a camera reporting 4
                    // inputs produces 4 distinct children keyed 1 to 4.
                    var cameraId = IntegrationSerializeHelper.SerializeItem(new IxdalinInstanceId(device.Id.ServerId, device.Id.DeviceId, input.Key));

                    var camera = DeviceHelper.CreateOrUpdateChildDevice(parentInfo.ChildDevices, cameraId, input.Value, DeviceType.Camera);
                    // Existing attributes are reused so values set earlier (ProgId, Model) survive
                    // a refresh unless the rules below replace them.
                    var ixdalinAttr = string.IsNullOrWhiteSpace(camera.Attributes)
                        ? new IxdalinCameraAttributes()
                        : IntegrationSerializeHelper.DeserializeItem<IxdalinCameraAttributes>(camera.Attributes);

                    //use VideoSDK network address for channel if available
                    var uriNetwork = IxdalinSDKManager.AddressToUri(ixdalinAttr.NetworkAddress);
                    // A stored address is kept only while its host matches the camera's resolved
                    // host; otherwise it is reset to the camera's SDK address.
                    if (uriNetwork == null || uriNetwork.Host != uriNetworkAddress.Host)
                        ixdalinAttr.NetworkAddress = device.NetworkAddress;
                    ixdalinAttr.LogicalNumber = input.Key;
                    ixdalinAttr.RecorderLogicalNumber = device.LogicalNumber;

                    // An existing ProgId is never overwritten; only an empty one is filled.
                    if (String.IsNullOrWhiteSpace(ixdalinAttr.ProgId))
                        ixdalinAttr.ProgId = !String.IsNullOrWhiteSpace(progId) ? progId : defaultModel;

                    Trace.WriteLine($"Setting Device Model :  {ixdalinAttr.Model}");
                    // Model is set when empty, or re-set from the default when the path now
                    // carries a PTZ mode.
                    if (String.IsNullOrWhiteSpace(ixdalinAttr.Model) ||
                        ((ixdalinAttr.Model == defaultModel) && uriNetworkAddress.AbsolutePath.Contains("mode=ptz")))
                    {
                        ixdalinAttr.Model = uriNetworkAddress.AbsolutePath;
                        if (uriNetworkAddress.AbsoluteUri.Contains("mode=ptz"))
                        {
                            //"Mode=ptz" in the format "progid:{GUID}:PTZ"
                            var restring = @"\d:PTZ";
                            // Checks for a digit followed by ":PTZ". An address already ending in
                            // ":2:PTZ" is left alone, while one without the suffix gets ":1:PTZ"
                            // appended.
                            if (!Regex.IsMatch(ixdalinAttr.NetworkAddress, restring))
                            {
                                ixdalinAttr.NetworkAddress = ixdalinAttr.NetworkAddress + ":1:PTZ";
                            }
                        }
                    }

                    camera.Attributes = IntegrationSerializeHelper.SerializeItem(ixdalinAttr);
                    childDevices.Add(camera);
                }
            }

            Trace.WriteLine("TEARING DOWN SDK!");
            // Reached only after every camera is handled; an exception thrown outside the
            // per-camera try skips this teardown.
            IxdalinSDKManager.ShutdownVideoSdk();
            Trace.WriteLine("Tear Down SDK Complete, return Child Devices");
            Trace.WriteLine("Refersh Child Devices immediately so all devices are in same state");
            // Logs differences between the parent's previous children and the newly built list;
            // the returned list is what the caller gets.
            DeviceHelper.LogRefreshChildDevicesChanges(IxdalinPluginDescription.IntegrationName, parentInfo.Name, parentInfo.ChildDevices, childDevices);
            return childDevices;
        }
    }
}
