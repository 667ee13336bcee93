/*
 * Device categories a linked unit can report, numbered 0x01 to 0x12, each with a display label
 * read through EnumDescriptionTypeConverter.
 */
using App.Metadata;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SunellDeviceType
    {
        [IRDescription("Network camera")] NetworkCamera = 0x01,
        [IRDescription("Digital video recorder")] DigitalVideoRecorder = 0x02,
        [IRDescription("Digital video server")] DigitalVideoServer = 0x03,
        [IRDescription("IP High speed PTZ")] IPHighSpeedPTZ = 0x04,
        [IRDescription("NVR")] NVR = 0x05,
        [IRDescription("Onvif device")] OnvifDevice = 0x06,
        [IRDescription("Encode device")] EncodeDevice = 0x07,
        [IRDescription("LPR camera")] LPRCamera = 0x08,
        [IRDescription("Fisheye")] Fisheye = 0x09,
        /// <summary>
        /// DigitalVideoRecorder2 (0x0A) carries the same label as DigitalVideoRecorder (0x02), so
        /// both show the same text while keeping distinct numeric values.
        /// </summary>
        [IRDescription("Digital video recorder")] DigitalVideoRecorder2 = 0x0A,
        [IRDescription("Panorama camera")] PanoramaCamera = 0x0B,
        /// <summary>
        /// Values jump from 0x0B to 0x0D. Casting 0x0C to this type gives an unnamed value with no
        /// label.
        /// </summary>
        [IRDescription("Thermal")] Thermal = 0x0D,
        [IRDescription("Body temperature")] BodyTemperature = 0x0E,
        [IRDescription("Face detection")] FaceDetection = 0x0F,
        [IRDescription("LPR (domestic)")] LPRDomestic = 0x10,
        [IRDescription("Dual light thermal")] DualLightThermal = 0x11,
        [IRDescription("AI multi-object")] AIMultiObject = 0x12

    }
}
