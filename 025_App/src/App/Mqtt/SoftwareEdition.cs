/*
 * Software editions held in one byte, each member with a description attribute and the enum naming
 * a type converter. Editions run without gaps from 0 to 13.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace App.Mqtt
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SoftwareEdition : byte
    {
        [IRDescription("Professional Edition")]
        ProfessionalEdition = 0,
        [IRDescription("Commissioning Software")]
        CommissioningSoftware = 1,
        [IRDescription("Express Edition")]
        ExpressEdition = 2,
        [IRDescription("Enterprise Edition")]
        EnterpriseEdition = 3,
        [IRDescription("Premium Skytunnel")]
        PremiumSkytunnel = 4,
        [IRDescription("Infiniti Commissioning Software")]
        InfinitiCommissioningSoftware = 5,
        [IRDescription("Mimic Viewer Edition")]
        MimicViewerEdition = 6,
        [IRDescription("Business Edition")]
        BusinessEdition = 7,
        [IRDescription("Corporate Edition")]
        CorporateEdition = 8,
        [IRDescription("Enterprise Business Edition")]
        EnterpriseBusinessEdition = 9,
        [IRDescription("Enterprise Corporate Edition")]
        EnterpriseCorporateEdition = 10,
        [IRDescription("Infiniti Express Edition")]
        InfinitiExpressEdition = 11,
        [IRDescription("Enterprise Mimic Viewer Edition")]
        EnterpriseMimicViewerEdition = 12,
        [IRDescription("Inception Controller")]
        InceptionController = 13,
        /// <summary>
        /// None is 255, the top of the byte range and outside 0 to 13, so default(SoftwareEdition)
        /// is ProfessionalEdition, not None; a fresh or zeroed value therefore reads as an edition
        /// rather than as no edition.
        /// </summary>
        [IRDescription("None")]
        None = 255,
    }       
}
