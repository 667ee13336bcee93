using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Integration.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using DeviceInfo = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integration.Util {
    public static class DeviceHelper {

        /// <summary>
        /// Get and update device info that represents this device. Given a list of existing devices and a string to represent id, along with device name and type.
        /// Will loop through existing children devices, returning the device of the same id with the attributes updated.
        /// If not such device exists, will return a new DeviceInfo instance.
        /// </summary>
        public static DeviceInfo CreateOrUpdateChildDevice(List<DeviceInfo> existingChildren, object deviceId, string name, DeviceType type) {
            // The first pass uses object.Equals, which needs the same type and value. deviceId
            // must not be null, because the fallback below calls ToString on it.
            var deviceInfo = existingChildren.FirstOrDefault(di => Equals(Converter.DeviceInfo_GetDeviceId(di), deviceId));
            if (deviceInfo == null) {
                // Second pass compares ids by their string form, so an id stored as one type (for
                // example a number) still matches the same value passed as a string. If no child
                // matches, the pass returns null and a new DeviceInfo is made below.
                deviceInfo = existingChildren.FirstOrDefault(di => Equals(Converter.DeviceInfo_GetDeviceId(di).ToString(), deviceId.ToString()));
            }
            if (deviceInfo == null) {
                deviceInfo = new DeviceInfo();
            }
            // Values are written to a matched child as well as a new one, so an existing entry in
            // existingChildren is changed in place and takes the caller's name, id and type.
            Converter.DeviceInfo_SetName(deviceInfo, name);
            Converter.DeviceInfo_SetDeviceId(deviceInfo, deviceId);
            Converter.DeviceInfo_SetDeviceType(deviceInfo, type);
            return deviceInfo;
        }


        /// <summary>
        /// Will print a message to the log indicator a change to the list of child devices. Not an indication of the device state itself, this is an indication of configuration of the integration synchronisation with externals.
        /// It will show the number of children devices added, removed, and the full list of children as well
        /// </summary>
        /// <param name="oldChildren">Children before the change.</param>
        /// <param name="newChildren">Children after the change</param>
        public static void LogRefreshChildDevicesChanges(string pluginName, string parentDeviceName, List<DeviceInfo> oldChildren, List<DeviceInfo> newChildren) {
            // Nothing is logged when both lists are empty. If only one of them is empty, a message
            // is still written.
            if (oldChildren.Count == 0 && newChildren.Count == 0)
                return;
            // The three queries are lazy LINQ. Each Count() below runs the nested id comparison
            // again, which costs about new × old comparisons each time.
            var presentInOld = newChildren.Where(device => oldChildren.Any(other => IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(device) == IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(other)));
            var absentFromOld = newChildren.Where(device => !oldChildren.Any(other => IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(device) == IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(other)));
            var absentFromNew = oldChildren.Where(device => !newChildren.Any(other => IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(device) == IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(other)));

            // Every part of the message is added only when its count is above zero, so an empty
            // category adds no text.
            StringBuilder sb = new StringBuilder(string.Format("Integration {0}:", pluginName));

            if (presentInOld.Count() > 0)
                sb.AppendFormat("{0} new children devices added. ", presentInOld.Count());
            if (absentFromOld.Count() > 0)
                sb.AppendFormat("{0} children devices removed. ", absentFromOld.Count());
            if (absentFromNew.Count() > 0)
                sb.AppendFormat("{0} children devices unchanged. ", absentFromNew.Count());

            sb.AppendFormat("Current children devices of \"{0}\"", parentDeviceName);
            if (newChildren.Count > 0)
                sb.AppendFormat(":\n{0}", string.Join("\n", newChildren.Select(device => string.Format("DeviceId:{0}, Name:{1}", IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(device), IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetName(device)))));
            IXLAVO.Logging.Log.WriteNamed(IXLAVO.Logging.LogLevel.Info, pluginName, sb.ToString());
        }

        /// <summary>
        /// Will build or update a RTLS Asset.
        /// </summary>
        public static RTLSAsset CreateOrUpdateRTLSAsset(List<RTLSAsset> existingAssets, Guid associatedIntegratedDeviceId, string deviceId, string name) {
            // Serial numbers are matched exactly, with case counted. An asset whose
            // DeviceId is null throws here.
            var rtlsAsset = existingAssets.FirstOrDefault(asset => asset.DeviceId.Equals(deviceId));
            if (rtlsAsset == null) {
                rtlsAsset = new RTLSAsset();
            }
            rtlsAsset.Name = name;
            rtlsAsset.DeviceId = deviceId;
            // A new RTLSSystemDevice holding only the system id is attached on each call, and it
            // replaces any system device the asset held before.
            var referenceRtlsSystemDevice = new RTLSSystemDevice();
            referenceRtlsSystemDevice.ID = associatedIntegratedDeviceId;
            rtlsAsset.AssociatedIntegratedDevice = referenceRtlsSystemDevice;
            // The location state is rebuilt from the asset on every call, so an existing asset's
            // earlier location state is replaced.
            rtlsAsset.State = new RTLSAssetState(rtlsAsset);
            return rtlsAsset;
        }

        /// <summary>
        /// Get and update an external reader device, a preloaded object that holds more info required by Integriti.
        /// Given a list of existing devices and a string to represent id, along with device name and type, and the expected reader type by Integriti.
        /// Will loop through existing children devices, returning the device of the same id with the attributes updated.
        /// If not such device exists, will return a new object instance.
        /// </summary>
        public static ExternalReaderDeviceInfo CreateOrUpdateExternalReaderDeviceInfo(List<DeviceInfo> existingChildren, object deviceId, string name, DeviceType type, ExternalCredentialType credentialType) {
            // The "as" cast means a child with a matching id that is not an
            // ExternalReaderDeviceInfo gives null here, so the search falls through to the string
            // comparison and then to a new instance, not to the existing child.
            var deviceInfo = existingChildren.FirstOrDefault(di => Equals(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(di), deviceId)) as ExternalReaderDeviceInfo;
            if (deviceInfo == null) {
                deviceInfo = existingChildren.FirstOrDefault(di => Equals(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(di).ToString(), deviceId.ToString())) as ExternalReaderDeviceInfo;
            }
            if (deviceInfo == null) {
                deviceInfo = new ExternalReaderDeviceInfo();
            }
            Converter.DeviceInfo_SetName(deviceInfo, name);
            Converter.DeviceInfo_SetDeviceId(deviceInfo, deviceId);
            Converter.DeviceInfo_SetDeviceType(deviceInfo, type);
            deviceInfo.SupportedExternalCredentialTypes = credentialType;
            return deviceInfo;
        }

        public static ScannerDeviceInfo CreateOrUpdateScannerDeviceInfo(List<DeviceInfo> existingChildren, object deviceId, string name) {
            // As with readers, the "as" cast skips a matching child of another type, and this
            // leads to a fresh ScannerDeviceInfo.
            var deviceInfo = existingChildren.FirstOrDefault(di => Equals(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(di), deviceId)) as ScannerDeviceInfo;
            if (deviceInfo == null) {
                deviceInfo = existingChildren.FirstOrDefault(di => Equals(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Converter.DeviceInfo_GetDeviceId(di).ToString(), deviceId.ToString())) as ScannerDeviceInfo;
            }
            if (deviceInfo == null) {
                deviceInfo = new ScannerDeviceInfo();
            }
            Converter.DeviceInfo_SetName(deviceInfo, name);
            Converter.DeviceInfo_SetDeviceId(deviceInfo, deviceId);
            // The type is always Scanner here, whatever the matched child held before.
            Converter.DeviceInfo_SetDeviceType(deviceInfo, DeviceType.Scanner);
            // Relay indexes are reset to an empty array on every call, so relay indexes held by a
            // matched scanner are not kept.
            Converter.ReaderDeviceInfo_SetRelayIndex(deviceInfo, new UInt32[] { });
            return deviceInfo;
        }

    }
}
