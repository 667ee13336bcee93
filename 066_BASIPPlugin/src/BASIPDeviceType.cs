/*
 * Kinds of intercom panel a device can be, each with display text; the values are set explicitly,
 * so reordering members leaves their numbers unchanged.
 */
using PluginSupport;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
namespace BASIPPlugin
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum BASIPDeviceType
    {
        [IRDescription("Multi-Apartment Entrance Panel")]
        MultiApartmentPanel = 1,

        [IRDescription("Individual Entrance Panel")]
        IndividualPanel = 2,

        [IRDescription("Other Intercom Type")]
        Other = 3,
    }
}
