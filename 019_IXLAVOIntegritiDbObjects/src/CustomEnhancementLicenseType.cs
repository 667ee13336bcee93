/*
 * Three license kinds numbered 0 to 2; their IRDescription labels differ from the names, e.g. None
 * reads Source Code.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CustomEnhancementLicenseType
    {
        [IRDescription("Source Code")] None,
        [IRDescription("Obfuscated")] Default,
        [IRDescription("Licensed Per Site")] WithProductKey,
    }
}
