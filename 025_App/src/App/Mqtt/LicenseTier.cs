/*
 * Licence tiers numbered implicitly from 0, so None is the default value; each member carries a
 * description attribute and the enum names a type converter.
 */
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace App.Mqtt
{
    [TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum LicenseTier
    {
        [IRDescription("None")]
        None,
        [IRDescription("Professional")]
        Professional,
        [IRDescription("Commissioning Software")]
        CommissioningSoftware,
        [IRDescription("Express")]
        Express,
        [IRDescription("Business")]
        Business,
        [IRDescription("Corporate")]
        Corporate,
        [IRDescription("Mimic Viewer")]
        MimicViewer
    }
}
