using IXLAVO.Util.Translation;
using IXLAVO.Util;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the persistence of this text command to the display.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum OSDPTextModes
    {
        /// <summary>
        /// The reader should retain this command until the next command is received or power is removed.
        /// </summary>
        [IRDescription("Permanent")]
        Permanent,

        /// <summary>
        /// The reader should retain this command until the next command is received, power is removed or the duration (specified by <b>Temporary Time</b>) has expired.
        /// </summary>
        [IRDescription("Temporary")]
        Temporary,

        /// <summary>
        /// The reader should revert to it's default message once the text field is expired.
        /// </summary>
        [IRDescription("Default")]
        Default
    }
}
