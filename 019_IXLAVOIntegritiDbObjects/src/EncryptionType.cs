/*
 * Encryption modes with explicit values 0 to 2 and no IRDescription labels.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EncryptionType
    {
        None = 0,
        AES128 = 1,
        AES128_Private = 2
    }
}
