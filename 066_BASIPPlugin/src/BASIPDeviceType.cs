using PluginSupport;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
namespace BASIPPlugin
{
    /// <summary>
    /// Labels feed the platform's device kind picker through EnumLabelConverter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum BASIPDeviceType
    {
        [IRDisplayName("Multi-Apartment Entrance Panel")]
        MultiApartmentPanel = 1,

        [IRDisplayName("Individual Entrance Panel")]
        IndividualPanel = 2,

        /// <summary>
        /// Catch-all for panels that are neither multi-apartment nor individual.
        /// </summary>
        [IRDisplayName("Other Intercom Type")]
        Other = 3,
    }
}
