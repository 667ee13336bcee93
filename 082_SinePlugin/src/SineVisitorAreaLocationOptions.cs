using System.ComponentModel;
using DelegateBinding;

namespace SinePlugin
{
    /// <summary>
    /// Labels come from HelpText through OptionTypeConverter; reordering members changes their
    /// stored numbers.
    /// </summary>
    [TypeConverter(typeof(OptionTypeConverter))]
    public enum SineVisitorAreaLocationOptions
    {
        [HelpText("Set None")]
        None,
        [HelpText("Set On Provision")]
        OnProvision,
        [HelpText("Set On Deprovision")] 
        OnDeprovision,
        [HelpText("Set On Provision and Deprovision")] 
        OnProvisionAndDeprovision,
    }
}
