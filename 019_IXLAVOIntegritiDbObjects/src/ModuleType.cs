using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the types of LAN module.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [CustomEnumSort((byte)0, (byte)1)]
    public enum ModuleType : byte
    {
        /// <summary>
        /// (None)
        /// </summary>
        [IRDescription("(None)")]
        None = 0,

        /// <summary>
        /// Control module
        /// </summary>
        [IRDescription("Controller")]
        ControlModule = 1,

        /// <summary>
        /// LCD terminal
        /// </summary>
        [IRDescription("LCD Terminal")]
        LCDTerminal = 2,

        /// <summary>
        /// Power supply module
        /// </summary>
        [IRDescription("Ethernet Bridge")]
        LANPowerSupply = 12,

        /// <summary>
        /// Touchscreen LAN Terminal (TS1-G2)
        /// </summary>
        [IRDescription("Graphic Terminal")]
        GraphicTerminal = 17,

        /// <summary>
        /// Values jump to 17 and up. Each member keeps the explicit number given in code, so a gap
        /// must not be refilled with a new meaning.
        /// </summary>
        [IRDescription("Expander")]
        Expander = 18,

        /// <summary>
        /// Shown as "Reader" even though the member is named TwoDoorReader.
        /// </summary>
        [IRDescription("Reader")]
        TwoDoorReader = 19,

        /// <summary>
        /// Value 20. Display text and member name come from separate places, so both must be kept
        /// in step when changed.
        /// </summary>
        [IRDescription("Intelligent Reader")]
        IntelligentReader = 20,
        /// <summary>
        /// Shown as "Radio Expander". The underlying byte value is 21.
        /// </summary>
        [IRDescription("Radio Expander")]
        RFExpander = 21,
        /// <summary>
        /// Highest byte value in use (22). The enum is byte-backed, so values must stay at or below
        /// 255.
        /// </summary>
        [IRDescription("Virtual Module")]
        VirtualModule = 22,
        Controller = ControlModule,
        NotModule = None,

        // The navigation tree's name for no module type.
        Undefined = None,

        // The navigation tree's module names: those that match a module above, then new ones (23 up).
        IntegritiController = ControlModule,
        IntelligentLanAccessModule = IntelligentReader,
        SingleLanAccessModule = TwoDoorReader,
        IntelligentReaderIP = IntelligentReader,
        IntelligentReaderES = IntelligentReader,
        IntelligentReaderTcp = IntelligentReader,
        OctaveDoorModule = 23,
        OctaveSE4DoorModule = 24,
        LIFT = 25,

        // The older panel family's modules whose inputs the IP alarm transmission maps to Contact ID addresses (020 InputAddressMapper)
        v3_ControlPanel10 = 40,
        v3_ControlPanel80 = 41,
        v3_IO82 = 42,
        v3_GateModule = 43,
        v3_LSMDoorModule = 44,
        v3_IOD800 = 45,
        v3_IOE800 = 46,
        v3_LSMIO800 = 47,
        // The LAN module kinds the add-Unibus-device form offers devices for (047)
        NKLAN = 26,
        LANN = 27,
        LANR = 28
    }
}
