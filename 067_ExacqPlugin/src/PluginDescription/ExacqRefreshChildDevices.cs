/*
 * Builds the camera list for a recorder by reading the recorder's saved settings, obtaining an SDK
 * connection handle, and then asking the SDK session for each camera's id and name by index. The
 * connection is closed afterwards unless it is already disconnected. It runs inside the action
 * queued by ExacqPluginDescription.RefreshChildDevices.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using static PluginServices.ExacqNativeMethods;

namespace ExacqPlugin.PluginDescription
{
    public class ExacqRefreshChildDevices
    {
        public static List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            // As with persisted connections, the licence is checked with false on every refresh.
            Licensing.EnsureVersionLicensed(ExacqPluginDescription.HostInterface,
                ExacqPluginDescription.REQUIRED_VERSION_NUMBER,
                false);

            List<DeviceInfo> toReturn = new List<DeviceInfo>();
            // The recorder's attributes are deserialized here and its LogVerbosity is read on the
            // next line.
            ExacqRecorderData RECORDER_DATA =
                IntegrationSerializeHelper.DeserializeItem<ExacqRecorderData>(parentInfo.Attributes);

            LoggingOracle loggingOracle =
                new LoggingOracle(ExacqPluginDescription.IntegrationName, ExacqPluginDescription.HostInterface,
                    RECORDER_DATA.LogVerbosity);
            loggingOracle.LogRefreshingChildDevices(parentInfo);

            IntPtr connection = ExacqSDKManager.GetConnectionHandle(parentInfo);

            loggingOracle.LogRefreshChildDevicesConnected(parentInfo);

            uint count = EX_Session_GetCameraCount(connection);
            loggingOracle.LogRefreshChildDevicesNumRetrieved(parentInfo, (int)count);
            for (uint i = 0; i < count; i++)
            {
                // The loop index only selects the position; the SDK camera id becomes the child's
                // Id.
                uint currentCamera = EX_Session_GetCameraIdByIndex(connection, i);
                // The buffer capacity of 90 is also passed as the size limit, so the SDK writes no
                // more than that into theName.
                StringBuilder theName = new StringBuilder(90);
                EX_Session_GetCameraName(connection, currentCamera, theName, (uint)theName.Capacity);

                toReturn.Add(new DeviceInfo { ParentDevice = parentInfo,
                    Id = (int)currentCamera,
                    Name = theName.ToString(),
                    DeviceType = DeviceType.Camera });
            }

            // The handle is closed only when it is not already disconnected.
            if (!ExacqSDKManager.HasBeenDisconnected(parentInfo.ID))
            {
                loggingOracle.LogRefreshChildDevicesDisconnecting(parentInfo);
                ExacqSDKManager.CloseConnection(parentInfo.ID);
            }

            // Logs the differences between the existing children and the newly built list.
            loggingOracle.LogRefreshChildDevicesChanges(parentInfo,
                parentInfo.ChildDevices,
                toReturn);
            return toReturn;
        }
    }
}
