/*
 * Chooses whether visitor permissions come from the host. None is the default zero value and has
 * no description attribute.
 */
using System.ComponentModel;
using DelegateBinding;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace SinePlugin
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SineVisitorPermissionsSource
    {
        None,
        [IRDescription("From Host")]
        FromHost
    }
}
