using System.ComponentModel;
using DelegateBinding;

namespace SinePlugin
{
    [TypeConverter(typeof(OptionTypeConverter))]
    public enum SineVisitorPermissionsSource
    {
        /// <summary>
        /// None carries no HelpText, unlike FromHost, so it has no readable label.
        /// </summary>
        None,
        [HelpText("From Host")]
        FromHost
    }
}
