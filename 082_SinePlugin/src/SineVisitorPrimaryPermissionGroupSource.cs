/*
 * Gives three sources for a visitor's primary permission group: the host, a specified value, or a
 * custom field on the host's permission group.
 */
using System.ComponentModel;
using DelegateBinding;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace SinePlugin
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SineVisitorPrimaryPermissionGroupSource
    {
        [IRDescription("From Host")]
        FromHost,
        [IRDescription("Specified Value")]
        SpecifiedValue,
        [IRDescription("From Host's Permission Group Custom Field")]
        PGNameCustomField
    }
}
