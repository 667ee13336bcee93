using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Ddefines the state of any available RTLS input. Note: Available only on Secure Devices.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum RTLSTagInputState
    {
        /// <summary>
        /// Input is On.
        /// </summary>
        [IRDescription("Input is On")]
        On,
        /// <summary>
        /// Input is Off.
        /// </summary>
        [IRDescription("Input is Off")]
        Off,
        /// <summary>
        /// Input state is not known. May be due to the tag having lost connection most recently.
        /// </summary>
        [IRDescription("Unknown")]
        Unknown
    }
}
