using PluginSupport;
using System.ComponentModel;
namespace BASIPPlugin
{
    /// <summary>
    /// Labels feed the platform's device kind picker through EnumLabelConverter.
    /// </summary>
    [TypeConverter(typeof(EnumLabelConverter))]
    public enum BASIPDeviceType
    {
        [Label("Multi-Apartment Entrance Panel")]
        MultiApartmentPanel = 1,

        [Label("Individual Entrance Panel")]
        IndividualPanel = 2,

        /// <summary>
        /// Catch-all for panels that are neither multi-apartment nor individual.
        /// </summary>
        [Label("Other Intercom Type")]
        Other = 3,
    }
}
