/*
 * Builds the camera child devices for a recorder from freshly requested data. The request cache is
 * cleared first. The recorder's attributes are then deserialized to choose a request manager and
 * logging level. Video sources, device information, video profiles and profile policies are each
 * fetched once. Every source whose state is not Deactive becomes a camera DeviceInfo, with its
 * profiles and MJPEG/H264 versions serialized into Attributes. The new list is logged against the
 * recorder's existing children and returned.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace HanwhaTechwinPlugin.PluginDescription
{
    public static class HanwhaTechwinRefreshChildDevices
    {
        /// <summary>
        /// Refreshes and returns the child devices (one per active camera source) attached to the recorder.
        /// Will clear cache.
        /// </summary>
        /// <param name="parentInfo">The DeviceInfo for the recorder.</param>
        /// <returns>List of all child DeviceInfo objects</returns>
        public static List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            HanwhaTechwinRequestManager.ClearCache();

            var foundDevices = new List<DeviceInfo>();

            //Deserialize recorder
            var recorder = IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinRecorderData>(parentInfo.Attributes);

            // Construct logger
            var logger = new LoggingOracle(PluginConstants.ProductName, HanwhaTechwinPluginDescription.HostInterface, recorder.LogVerbosity);
            logger.LogRefreshingChildDevices(parentInfo);

            var request = HanwhaTechwinRequestManager.DetermineRequestManagerByRecorder(logger, recorder);

            // Collect relevant data
            var sources = request.GetVideoSources();

            // Update recorder capabilties
            logger.LogRefreshChildDevicesNumRetrieved(parentInfo, sources.Count);

            var information = request.GetDeviceInformation();

            if (information == null)
            {
                // A missing information response aborts the whole refresh, because
                // information.Model is needed for the fallback camera names.
                throw new Exception($"Device doesn't support information request");
            }

            // A null profile response becomes an empty list, so the per-source lookup finds
            // nothing instead of throwing. Policies may stay null and are only read through ?.
            // below.
            var channels = request.GetVideoProfiles() ?? new List<VideoProfileChannelCollection>();
            var policies = request.GetVideoProfilePolicies();

            foreach (var sourceItem in sources.Where(p => p.State != VideoSourceState.Deactive))
            {
                // A blank or whitespace source name falls back to model plus ID. For example,
                // model "X" with source 3 gives "X - 3".
                var device = new DeviceInfo { ParentDevice = parentInfo, Id = sourceItem.ID, Name = !string.IsNullOrWhiteSpace(sourceItem.Name) ? sourceItem.Name : $"{information.Model} - {sourceItem.ID}", DeviceType = DeviceType.Camera };

                // Prepare data
                var cameraData = IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinCameraData>(device.Attributes) ?? new HanwhaTechwinCameraData();

                // Setup virtual channels
                cameraData.UpdateVideoProfiles((channels.FirstOrDefault(p => p.ChannelIndex == sourceItem.ID)?.VideoProfiles) ?? new List<VideoProfile>());

                var policy = policies?.FirstOrDefault(p => p.Channel == sourceItem.ID);

                // Validate profile's versions
                if (!cameraData.VideoProfiles.Any(p => p.ProfileType == cameraData.MJPEGProfileType))
                {
                    // This runs only when no MJPEG-type profile exists. The policy's LatestVersion
                    // wins, then its LatestMJPEGVersion, then the first profile's version,
                    // otherwise 1. With no policy and no profiles the version is 1.
                    cameraData.UpdateMJPEGVersion(policy?.LatestVersion ?? policy?.LatestMJPEGVersion ?? cameraData.VideoProfiles.FirstOrDefault()?.ProfileVersion ?? 1);
                }

                if (!cameraData.VideoProfiles.Any(p => p.ProfileType == cameraData.H264ProfileType))
                {
                    // Same fallback order for H264, using LatestH264Version in place of the MJPEG
                    // value.
                    cameraData.UpdateH264Version(policy?.LatestVersion ?? policy?.LatestH264Version ?? cameraData.VideoProfiles.FirstOrDefault()?.ProfileVersion ?? 1);
                }

                // Save data
                device.Attributes = IntegrationSerializeHelper.SerializeItem(cameraData);

                foundDevices.Add(device);
            }

            // Logs how the returned list differs from parentInfo.ChildDevices; the existing
            // children are not changed here.
            logger.LogRefreshChildDevicesChanges(parentInfo, parentInfo.ChildDevices, foundDevices);

            return foundDevices;
        }
    }
}
