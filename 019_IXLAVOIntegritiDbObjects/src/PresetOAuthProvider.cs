using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the possible OAuth provider setup options for quick configuration.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum PresetOAuthProvider
    {
        /// <summary>
        /// Custom
        /// </summary>
        [IRDescription("Custom")]
        Custom,

        /// <summary>
        /// Entra ID (Azure Active Directory)
        /// </summary>
        [IRDescription("Microsoft Entra ID")]
        EntraID,

        /// <summary>
        /// Okta
        /// </summary>
        [IRDescription("Okta")]
        Okta,

        /// <summary>
        /// Google Workspace Identity
        /// </summary>
        [IRDescription("Google")]
        Google
    }
}
