using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Remote Device Types.
    /// 
    /// Controls which reader protocol the module will talk to the remote reader device on.
    /// 
    /// When we need new reader types, just add them to the enumeration, after the highest type enumerated, regardless of 
    /// whatever order. NB! This means table insertions must be synced with the Moxie controller console.
    /// </summary>
    public enum READER_DEVICES_T : byte
    {
        /// <summary>
        /// This device type is for conversion for no reader connected.
        /// If the address byte is set to this then the type will be ignored, address will be set to be DeviceGroupHack.
        /// Node is to be added to module if it does not exist.
        /// It supports default reader assignments a bit better.
        /// </summary>
        READER_DEVICE_ABSENT = 0x00,
        /// <summary>
        /// This is the 16 that is added to an RS485 device address to produce an ONBOARD reader reference.
        /// </summary>
        READER_DEVICE_ONBOARD = 0x10,
        /// <summary>
        /// This device type is for the uReader indicator range.
        /// </summary>
        READER_DEVICE_UREADER = 0x20,
        /// <summary>
        /// This device type is for the uDoor ccc range.
        /// </summary>
        READER_DEVICE_UDOOR = 0x30,
        /// <summary>
        /// Device types step by 0x10, leaving the low nibble free, as READER_DEVICE_ONBOARD shows
        /// by adding 16 to an RS485 address.
        /// </summary>
        READER_DEVICE_SALTO = 0x40,
        /// <summary>
        /// 3.6.5
        /// </summary>
        READER_DEVICE_APERIO = 0x50,
        /// <summary>
        /// A generic OSDP standards based reader. Untested. Retried 3x
        /// </summary>
        READER_DEVICE_OSDP_IRREADER = 0x60,
        /// <summary>
        /// A generic OSDP reference. Use this for custom OSDP devices.
        /// </summary>
        READER_DEVICE_OSDP = 0x70,
        /// <summary>
        /// INTEGO readers by SECURON. Untested. Retried 3x
        /// </summary>
        READER_DEVICE_INTEGO = 0x80,
        /// <summary>
        /// TECOM readers. Untested. Retried 3x
        /// </summary>
        READER_DEVICE_TECOM = 0x90,
        /// <summary>
        /// An OSDP device configured to behave as an Integriti Mobile Access reader.
        /// </summary>
        READER_DEVICE_OSDP_MOB_ACCESS = 0xA0,
        /// <summary>
        ///  Allegion READ8+
        /// </summary>
        READER_DEVICE_ALLEGION = 0xB0,
        // The emulator's (006) names for the terminal and intelligent readers of its default records.
        RDR_TYPE_TR = READER_DEVICE_UREADER,
        RDR_TYPE_IR = READER_DEVICE_OSDP_IRREADER,

        // 031's names for the reader built into a graphic terminal (keypad) and an LCD terminal: no caller pins a device code, both are taken as the onboard reader
        DEVICE_PKPAD = READER_DEVICE_ONBOARD,
        LT_ON_LT = READER_DEVICE_ONBOARD
    }
}
