/*
 * Function codes with explicit values; None = 0 is the default, and ClearLockout is 1.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ENFunctions
    {
        [IRDescription("(None)")] None = 0,
        [IRDescription("Clear Lockout")] ClearLockout = 0x01,
    }
}
