using App.Metadata;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Values are explicit and 0x0C has no member, so a device reporting 0x0C will not match any
    /// named type.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SunellDeviceType
    {
        [IRDisplayName("Network camera")] NetworkCamera = 0x01,
        [IRDisplayName("Digital video recorder")] DigitalVideoRecorder = 0x02,
        [IRDisplayName("Digital video server")] DigitalVideoServer = 0x03,
        [IRDisplayName("IP High speed PTZ")] IPHighSpeedPTZ = 0x04,
        [IRDisplayName("NVR")] NVR = 0x05,
        [IRDisplayName("Onvif device")] OnvifDevice = 0x06,
        [IRDisplayName("Encode device")] EncodeDevice = 0x07,
        [IRDisplayName("LPR camera")] LPRCamera = 0x08,
        [IRDisplayName("Fisheye")] Fisheye = 0x09,
        /// <summary>
        /// This shares its label with DigitalVideoRecorder (0x02), so both read the same in the UI
        /// while keeping distinct values.
        /// </summary>
        [IRDisplayName("Digital video recorder")] DigitalVideoRecorder2 = 0x0A,
        [IRDisplayName("Panorama camera")] PanoramaCamera = 0x0B,
        [IRDisplayName("Thermal")] Thermal = 0x0D,
        [IRDisplayName("Body temperature")] BodyTemperature = 0x0E,
        [IRDisplayName("Face detection")] FaceDetection = 0x0F,
        [IRDisplayName("LPR (domestic)")] LPRDomestic = 0x10,
        [IRDisplayName("Dual light thermal")] DualLightThermal = 0x11,
        [IRDisplayName("AI multi-object")] AIMultiObject = 0x12

    }
}
