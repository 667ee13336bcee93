using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines types of Lan modules
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [CustomEnumSort(0,1)]
    public enum LANModuleType
    {
        /// <summary>
        /// Automatic
        /// </summary>
        [IRDescription("(Auto)")]
        Auto = 0,
        /// <summary>
        /// Integriti Controller
        /// </summary>
        [IRDescription("Integriti Controller")]
        IntegrityController = 1,
        /// <summary>
        /// C3K expander (with display)
        /// </summary>
        [IRDescription("C3K LCD Terminal")]
        C3KLCDTerminal = 2,
        /// <summary>
        /// C3K touchscreen
        /// </summary>
        [IRDescription("C3K Touchscreen Terminal")]
        C3KTouchscreenTerminal = 3,
        /// <summary>
        /// C3K zone expander
        /// </summary>
        [IRDescription("C3K Zone Expander")]
        C3KZoneExpander = 4,
        /// <summary>
        /// C3K Two door reader
        /// </summary>
        [IRDescription("C3K Two door reader")]
        C3KTwoDoorReader = 5,
        /// <summary>
        /// C3K Spread Net
        /// </summary>
        [IRDescription("C3K Spread Net")]
        C3KSpreadNet = 6,
        /// <summary>
        /// C3K Mini expander
        /// </summary>
        [IRDescription("C3K Mini Expander")]
        C3KMiniExpander = 7,
        /// <summary>
        /// C3K small expander
        /// </summary>
        [IRDescription("C3K Small Expander")]
        C3KSmallExpander = 8,
        /// <summary>
        /// C3K Four Door
        /// </summary>
        [IRDescription("C3K Four door reader")]
        C3KFourDoorReader = 9,
        /// <summary>
        /// Explicit values below this point keep each module type's number stable, regardless of
        /// member order.
        /// </summary>
        [IRDescription("C3K Analogue")]
        C3KAnalogue = 10,
        /// <summary>
        /// C3K encrypted expander
        /// </summary>
        [IRDescription("C3K Encrypted Expander")]
        EncryptedExpander = 11,
        /// <summary>
        /// C3K power supply
        /// </summary>
        [IRDescription("C3K PowerSupply")]
        C3KPowerSupply = 12,
        /// <summary>
        /// The C3K family runs up to 13. The unprefixed names from 14 on are the newer module
        /// range.
        /// </summary>
        [IRDescription("C3K RF Expander")]
        C3KRFExpander = 13,
        /// <summary>
        /// Value 14 starts the block after the C3K series.
        /// </summary>
        [IRDescription("Graphic Terminal")]
        GraphicTerminal = 14,
        [IRDescription("Zone Expander")]
        ZoneExpander = 15,
        [IRDescription("Two Door Reader")]
        TwoDoorReader = 16,
        /// <summary>
        /// Shown as "Four Door Reader". The member name is kept as spelled, because renaming it
        /// breaks anything that binds to the name.
        /// </summary>
        [IRDescription("Four Door Reader")]
        InteligentFourDoorReader = 17,
        [IRDescription("RF Expander")]
        RFExpander = 18,
        /// <summary>
        /// Shown as "Virtual Module". The member name is kept as spelled for the same reason.
        /// </summary>
        [IRDescription("Virtual Module")]
        VitrualModule = 19,
        [IRDescription("Class 5 Expander")]
        Class5Expander = 20,
        [IRDescription("EliteX Terminal")]
        EliteXTerminal = 21,
        [IRDescription("PrismaX")]
        PrisMAX = 22,
        [IRDescription("Ethernet Bridge")]
        EthernetBridge = 23,
        /// <summary>
        /// Highest value. A new type takes 25 or above; reusing a number would misread stored
        /// records.
        /// </summary>
        [IRDescription("RF Door Module")]
        RfDoorModule = 24,

        // The navigation tree's name for an intelligent reader module's LAN type.
        DCP = InteligentFourDoorReader,

        // Left out of the firmware update form's LAN type list (047)
        Unknown = -1
    }
}
