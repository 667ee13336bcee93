/*
 * Gives three ways to fill a visitor field: take it from the host, use a specified value, or clear
 * it.
 */
using System.ComponentModel;
using DelegateBinding;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace SinePlugin
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SineVisitorInfoSource
    {
        [IRDescription("From Host")]
        FromHost,
        [IRDescription("Specified Value")]
        SpecifiedValue,
        [IRDescription("Clear Value")]
        ClearValue
    }
}
