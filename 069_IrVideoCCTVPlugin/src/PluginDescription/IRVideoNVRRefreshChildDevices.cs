/*
 * Builds the list of child camera devices for a recorder by querying it over HTTP.
 * RefreshChildDevices reads the parent's stored settings for log verbosity and gets a connection
 * from the shared connection manager. It then asks the device what kind it is, using ToDeviceType
 * to choose between a single-camera result and a per-channel walk. For each channel it merges
 * fresh stream data, and for online channels PTZ support, presets and tours, into the attributes
 * already stored on the matching child. Every remote call is run synchronously with the same 30000
 * limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Metadata;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integration.Util;
using IrVideoCCTVPlugin.IrVideoNvrCore;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz;

namespace IrVideoCCTVPlugin.PluginDescription
{
    public static class IRVideoNVRRefreshChildDevices
    {
        public static List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            List<DeviceInfo> result = new List<DeviceInfo>();

            IRVideoRecorderData settings = IntegrationSerializeHelper.DeserializeItem<IRVideoRecorderData>(parentInfo.Attributes);

            // Verbosity comes from the parent's saved details, so logging for this refresh follows
            // that recorder's configuration.
            LoggingOracle oracle = new LoggingOracle("Plugin", IRVideoNVRPluginDescription.HostInterface, settings.Details.LogVerbosity);
            oracle.LogRefreshingChildDevices(parentInfo);
            
            IRVideoHttpRequestClient httpClient = IRVideoNVRPluginDescription.ConnectionManager.RetrieveConnection(parentInfo);
            oracle.LogRefreshChildDevicesConnected(parentInfo);


            DeviceDto deviceInformation = AsyncHelpers.MakeSynchronous<DeviceDto>(httpClient.GetDeviceInformationAsync, 30000);

            // A device that reports a non-recorder type is treated as one camera and becomes the
            // only child, under the fixed id "_CameraStream". This path returns before the change
            // log further down.
            if (ToDeviceType(deviceInformation.deviceType) == DeviceType.Camera)
            {
                // The lookup list is the existing children, so this entry picks up attributes
                // stored from an earlier refresh.
                result.Add(DeviceHelper.CreateOrUpdateChildDevice(parentInfo.ChildrenDevices, "_CameraStream", deviceInformation.deviceName, DeviceType.Camera));
                return result;
            }

            // The channel list drives everything below, with one child device per channel.
            List<ChannelDto> channelDtos = AsyncHelpers.MakeSynchronous<ChannelInfoDto>(httpClient.GetChannelInformationAsync, 30000).channels;

            foreach (ChannelDto channel in channelDtos)
            {
                DeviceInfo device = DeviceHelper.CreateOrUpdateChildDevice(parentInfo.ChildrenDevices, channel.channelId, channel.channelName, DeviceType.Camera);
                // Reusing the child's existing attributes keeps previously stored presets and
                // tours, and other settings, when later steps leave them untouched. A child with
                // no stored attributes starts from a new instance.
                CameraConnectionDetails connectionDetails = IntegrationSerializeHelper.DeserializeItem<CameraConnectionDetails>(device.Attributes) ?? new CameraConnectionDetails();

                // Streams whose encoder value has no member in StreamEncoderType are dropped. If a
                // channel reports only such streams, the list is empty and the default profile
                // below becomes null.
                List<StreamDto> streamDtos = channel.streams.Where(s => Enum.IsDefined(typeof(StreamEncoderType), s.streamEncoder)).ToList();

                connectionDetails.ConfiguredStreams = streamDtos ?? new List<StreamDto>();
                connectionDetails.DefaultStreamingProfile = streamDtos.FirstOrDefault();
                

                // Channels that are not online get only their stream data refreshed. Their PTZ
                // support, presets and tours keep whatever was stored before.
                if (channel.channelStatus != SunellChannelStatus.DeviceOnline)
                {
                    device.Attributes = IntegrationSerializeHelper.SerializeItem(connectionDetails);

                    result.Add(device);
                }
                else
                {
                    //Sunell NVR ptzSupport and presets

                    //get the ptz capabilities of the camera
                    PtzCapabilitiesDto ptzCaps =
                        AsyncHelpers.MakeSynchronous<PtzCapabilitiesDto>(
                                      () => httpClient.GetCameraPtzCapabilitiesAsync(
                                          new IRVideoPtzCapabilitiesParameters(channel.channelId.ToString(), "videoIn" , IRVideoPtzCommandTypes.ptzCap)),
                                      30000);

                    // Only a reported value of exactly 1 counts as PTZ support. Any other value
                    // clears it.
                    connectionDetails.SupportsPtz = ptzCaps.ptzSupport == 1;


                    //get the camera presets of the camera
                    PtzPresetListDto presetList = AsyncHelpers.MakeSynchronous<PtzPresetListDto>(
                                                      () => httpClient.GetCameraPresetsAsync(new IRVideoPtzParametersBase(
                                                              channel.channelId.ToString(), IRVideoPtzCommandTypes.listPreset)),
                                                      30000);

                    // The stored presets are replaced only when the device reports at least one. A
                    // count of zero leaves the earlier list in place instead of emptying it. Only
                    // the id and name of each preset are copied.
                    if (presetList.presetCount != 0)
                    {
                        connectionDetails.ConfiguredPtzPresets.Clear();
                        foreach (PtzPresetDto presetItem in presetList.Presets)
                        {
                            connectionDetails.ConfiguredPtzPresets.Add(new PtzPresetDto
                            {
                                presetID   = presetItem.presetID, presetName = presetItem.presetName,
                            });
                        }
                    }


                    //get ptz tours for the channel
                    PtzTourListDto tourResult = AsyncHelpers.MakeSynchronous<PtzTourListDto>(
                                                    () => httpClient.GetPtzTourListAsync(new IRVideoPtzParametersBase(
                                                              channel.channelId.ToString(), IRVideoPtzCommandTypes.listTour)),
                                                    30000);

                    // Tours follow the same rule as presets: a tour count of zero keeps the
                    // previously stored tours.
                    if (tourResult.tourCount != 0)
                    {
                        connectionDetails.ConfiguredPtzTours.Clear();
                        foreach (PtzTourDto tourItem in tourResult.Tours)
                        {
                            connectionDetails.ConfiguredPtzTours.Add(new PtzTourDto
                            {
                                tourID   = tourItem.tourID,
                                tourName = tourItem.tourName,
                            });
                        }
                    }

                    device.Attributes = IntegrationSerializeHelper.SerializeItem(connectionDetails);

                    result.Add(device);
                }
            }

            // Logs the difference between the children held before this refresh and the newly
            // built list.
            oracle.LogRefreshChildDevicesChanges(parentInfo, parentInfo.ChildrenDevices, result);

            return result;
        }

        /// <summary>
        /// Maps the three recorder types to NVR. Every other value, including ones not listed here,
        /// maps to Camera, which sends RefreshChildDevices down its single-camera path.
        /// </summary>
        internal static DeviceType ToDeviceType(SunellDeviceType deviceType)
        {
            bool isNvrType = deviceType == SunellDeviceType.DigitalVideoRecorder || deviceType == SunellDeviceType.NVR ||
                             deviceType == SunellDeviceType.DigitalVideoRecorder2;

            return isNvrType ? DeviceType.NVR : DeviceType.Camera;
        }
    }
}
