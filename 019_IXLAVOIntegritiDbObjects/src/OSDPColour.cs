using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the standard OSDP colours.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum OSDPColour : byte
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
        RED = 1,

        /// <summary>
        /// The colour green.
        /// </summary>
        [IRDescription("Green")]
        GREEN = 2,

        /// <summary>
        /// The colour amber.
        /// </summary>
        [IRDescription("Amber")]
        AMBER = 3,

        /// <summary>
        /// The colour blue.
        /// </summary>
        [IRDescription("Blue")]
        BLUE = 4,

        /// <summary>
        /// The colour magenta.
        /// </summary>
        [IRDescription("Magenta")]
        MAGENTA = 5,

        /// <summary>
        /// The colour cyan.
        /// </summary>
        [IRDescription("Cyan")]
        CYAN = 6,

        /// <summary>
        /// The colour white.
        /// </summary>
        [IRDescription("White")]
        WHITE = 7
    }
}
