using System.ComponentModel;
using DelegateBinding;

namespace SinePlugin
{
    /// <summary>
    /// PGNameCustomField reads the group name from a custom field on the host.
    /// </summary>
    [TypeConverter(typeof(OptionTypeConverter))]
    public enum SineVisitorPrimaryPermissionGroupSource
    {
        [HelpText("From Host")]
        FromHost,
        [HelpText("Specified Value")]
        SpecifiedValue,
        [HelpText("From Host's Permission Group Custom Field")]
        PGNameCustomField
    }
}
