/*
 * Two external modem kinds, Pstn = 0 and Gprs = 1, labelled through IRDescription.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ExternalModemType
    {
        [IRDescription("Pstn")]Pstn,
        [IRDescription("GPRS")]Gprs
    }
}
