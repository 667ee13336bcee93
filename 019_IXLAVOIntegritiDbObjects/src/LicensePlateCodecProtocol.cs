using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines types of License Plate Codec protocols
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum LicensePlateCodecProtocol
    {
        /// <summary>
        /// Integriti LPR client protocol
        /// </summary>
        [IRDescription("Integriti LPR")]
        IntegritiLPR,

        /// <summary>
        /// NEDAP protocol
        /// </summary>
        [IRDescription("NEDAP LPR")]
        NEDAPLPR
    }
}
