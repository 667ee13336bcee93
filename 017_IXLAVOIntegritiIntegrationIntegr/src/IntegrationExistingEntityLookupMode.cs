using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// Options for where to look for users in order for a simply mapping to be successful
    /// </summary>
    [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum IntegrationExistingEntityLookupMode
    {
        /// <summary>
        /// The description text is what the type converter shows to users instead of the enum
        /// member name.
        /// </summary>
        [IRDescription("Selected Site")]
        SelectedSite,

        [IRDescription("All Sites")]
        AllSites,

        // 074: the user is found by the Integriti key the import maps (next free value)
        IntegritiKey
    }
}
