/*
 * Chooses when a visitor area location is set: never, on provision, on deprovision, or on both.
 * The TypeConverter attribute routes conversions of these values through
 * EnumDescriptionTypeConverter.
 */
using System.ComponentModel;
using DelegateBinding;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace SinePlugin
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SineVisitorAreaLocationOptions
    {
        [IRDescription("Set None")]
        None,
        [IRDescription("Set On Provision")]
        OnProvision,
        [IRDescription("Set On Deprovision")] 
        OnDeprovision,
        /// <summary>
        /// A member of its own, not a flag combination of the two before it, since the enum has no
        /// Flags attribute.
        /// </summary>
        [IRDescription("Set On Provision and Deprovision")] 
        OnProvisionAndDeprovision,
    }
}
