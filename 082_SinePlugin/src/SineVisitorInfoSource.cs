using System.ComponentModel;
using DelegateBinding;

namespace SinePlugin
{
    /// <summary>
    /// Where a visitor detail comes from; ClearValue empties it rather than copying.
    /// </summary>
    [TypeConverter(typeof(OptionTypeConverter))]
    public enum SineVisitorInfoSource
    {
        [HelpText("From Host")]
        FromHost,
        [HelpText("Specified Value")]
        SpecifiedValue,
        [HelpText("Clear Value")]
        ClearValue
    }
}
