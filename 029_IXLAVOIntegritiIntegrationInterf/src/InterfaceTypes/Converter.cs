namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Accessor calls on DeviceInfo that the integration utilities make through one class.
    /// </summary>
    public static class Converter
    {
        public static object DeviceInfo_GetDeviceId(DeviceInfo deviceInfo) => deviceInfo.Id;

        public static void DeviceInfo_SetDeviceId(DeviceInfo deviceInfo, object deviceId) => deviceInfo.Id = deviceId;

        public static string DeviceInfo_GetName(DeviceInfo deviceInfo) => deviceInfo.Name;

        public static void DeviceInfo_SetName(DeviceInfo deviceInfo, string name) => deviceInfo.Name = name;

        public static void DeviceInfo_SetDeviceType(DeviceInfo deviceInfo, DeviceType deviceType) => deviceInfo.DeviceType = deviceType;

        public static void ReaderDeviceInfo_SetRelayIndex(ScannerDeviceInfo deviceInfo, uint[] relayIndex) => deviceInfo.RelayIndex = relayIndex;
    }
}
