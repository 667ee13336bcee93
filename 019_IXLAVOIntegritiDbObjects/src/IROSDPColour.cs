using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the colours available to an OSDP reader display.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [CustomEnumSort((byte)0, (byte)1, (byte)2, (byte)3, (byte)4, (byte)23, (byte)24, (byte)25)]
    public enum IROSDPColour : byte
    {
        /// <summary>
        /// The colour black.
        /// </summary>
        [IRDescription("Black")]
        BLACK = 0,

        /// <summary>
        /// The colour red.
        /// </summary>
        [IRDescription("Red")]
        RED,

        /// <summary>
        /// The colour green.
        /// </summary>
        [IRDescription("Green")]
        GREEN,

        /// <summary>
        /// The colour amber.
        /// </summary>
        [IRDescription("Amber")]
        AMBER,

        /// <summary>
        /// The colour blue.
        /// </summary>
        [IRDescription("Blue")]
        BLUE,

        /// <summary>
        /// The colour grey 10%.
        /// </summary>
        [IRDescription("Grey 10%")]
        GREY_10PERCENT,

        /// <summary>
        /// The colour grey 25%.
        /// </summary>
        [IRDescription("Grey 25%")]
        GREY_25PERCENT,

        /// <summary>
        /// The colour grey 50%.
        /// </summary>
        [IRDescription("Grey 50%")]
        GREY_50PERCENT,

        /// <summary>
        /// The colour dark red.
        /// </summary>
        [IRDescription("Dark Red")]
        DARK_RED,

        /// <summary>
        /// The colour dark cyan.
        /// </summary>
        [IRDescription("Dark Cyan")]
        DARK_CYAN,

        /// <summary>
        /// The colour orange.
        /// </summary>
        [IRDescription("Orange")]
        ORANGE,

        /// <summary>
        /// The colour dark green.
        /// </summary>
        [IRDescription("Dark Green")]
        DARK_GREEN,

        /// <summary>
        /// The colour dark yellow.
        /// </summary>
        [IRDescription("Dark Yellow")]
        DARK_YELLOW,

        /// <summary>
        /// The colour purple.
        /// </summary>
        [IRDescription("Purple")]
        PURPLE,

        /// <summary>
        /// The colour dark blue.
        /// </summary>
        [IRDescription("Dark Blue")]
        DARK_BLUE,

        /// <summary>
        /// The colour off-white (warm white)
        /// </summary>
        [IRDescription("Warm White")]
        OFF_WHITE,

        /// <summary>
        /// The colour pink.
        /// </summary>
        [IRDescription("Pink")]
        PINK,

        /// <summary>
        /// The colour light green.
        /// </summary>
        [IRDescription("Light Green")]
        LIGHT_GREEN,

        /// <summary>
        /// The colour light blue.
        /// </summary>
        [IRDescription("Light Blue")]
        LIGHT_BLUE,

        /// <summary>
        /// The colour light yellow.
        /// </summary>
        [IRDescription("Light Yellow")]
        LIGHT_YELLOW,

        /// <summary>
        /// The colour cyan.
        /// </summary>
        [IRDescription("Cyan (Sifer Reader)")]
        CYAN,

        /// <summary>
        /// The colour magenta.
        /// </summary>
        [IRDescription("Magenta (Sifer Reader)")]
        MAGENTA,

        /// <summary>
        /// The colour white.
        /// </summary>
        [IRDescription("White (Sifer Reader)")]
        WHITE,

        /// <summary>
        /// The colour magenta (standard colour set).
        /// </summary>
        [IRDescription("Magenta")]
        STD_MAGENTA,

        /// <summary>
        /// The colour cyan (standard colour set).
        /// </summary>
        [IRDescription("Cyan")]
        STD_CYAN,

        /// <summary>
        /// The colour white (standard colour set).
        /// </summary>
        [IRDescription("White")]
        STD_WHITE
    }
}
