/*
 * Three external sign-in provider kinds with explicit values 0 to 2; the IRDescription labels give
 * the readable names.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ExternalAuthenticationProviderType
    {
        [IRDescription("Active Directory Domain")] ActiveDirectoryDomain = 0,
        [IRDescription("OAuth/OpenID Connect Provider")] OAuth_Authorization_Code_flow_with_Proof_Key_for_Code_Exchange = 1,
        /// <summary>
        /// Value 2 is labelled as legacy and not recommended.
        /// </summary>
        [IRDescription("Legacy OAuth Provider (not recommended)")] OAuth_Resource_Owner_Password = 2,
    }
}
