/*
 * Two theme preferences; Light comes first, so a default-initialised value means Light Preferred.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DisplayThemeLightPreference
    {
        [IRDescription("Light Preferred")] Light, // 0
        [IRDescription("Dark Preferred")] Dark // 1
    }
}
