/*
 * Names the licensed product editions as byte-sized values, each with a display string.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System.ComponentModel;

namespace IXLAVO.Skytunnel.Common.Licensing
{
    [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum ProductTypes : byte
    {
        [izStringValue("Professional Edition")]
        IntegritiPro = 0,

        [izStringValue("Commissioning Software")]
        IntegritiCS = 1,

        [izStringValue("Express Edition")]
        IntegritiExpress = 2,

        [izStringValue("Enterprise Edition")]
        Infiniti = 3,

        [izStringValue("Premium Skytunnel")]
        PrivateSkytunnel = 4,

        /// <summary>
        /// None uses 255, the largest byte value, so it stays clear of the editions numbered upward
        /// from 0.
        /// </summary>
        [izStringValue("None")]
        None = 255
    }
}
