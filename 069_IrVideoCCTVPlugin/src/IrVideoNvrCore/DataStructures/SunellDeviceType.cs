using App.Metadata;
using System.ComponentModel;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Values are explicit and 0x0C has no member, so a device reporting 0x0C will not match any
    /// named type.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum SunellDeviceType
    {
        [Label("Network camera")] NetworkCamera = 0x01,
        [Label("Digital video recorder")] DigitalVideoRecorder = 0x02,
        [Label("Digital video server")] DigitalVideoServer = 0x03,
        [Label("IP High speed PTZ")] IPHighSpeedPTZ = 0x04,
        [Label("NVR")] NVR = 0x05,
        [Label("Onvif device")] OnvifDevice = 0x06,
        [Label("Encode device")] EncodeDevice = 0x07,
        [Label("LPR camera")] LPRCamera = 0x08,
        [Label("Fisheye")] Fisheye = 0x09,
        /// <summary>
        /// This shares its label with DigitalVideoRecorder (0x02), so both read the same in the UI
        /// while keeping distinct values.
        /// </summary>
        [Label("Digital video recorder")] DigitalVideoRecorder2 = 0x0A,
        [Label("Panorama camera")] PanoramaCamera = 0x0B,
        [Label("Thermal")] Thermal = 0x0D,
        [Label("Body temperature")] BodyTemperature = 0x0E,
        [Label("Face detection")] FaceDetection = 0x0F,
        [Label("LPR (domestic)")] LPRDomestic = 0x10,
        [Label("Dual light thermal")] DualLightThermal = 0x11,
        [Label("AI multi-object")] AIMultiObject = 0x12

    }
}
