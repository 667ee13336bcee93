/*
 * Persists one external login provider, either an Active Directory domain or an OAuth/OpenID
 * Connect provider, as an ORM table row whose attributes give the property editor its labels,
 * categories and help text. The constructor fills in the key and the defaults before any editing.
 * The client secret is written through the editor-facing ClientSecret_UI property, which protects
 * it into ClientSecretEncrypted and only ever shows a mask. GetIssuerUrl and GetIconUri derive
 * endpoints from the chosen preset. The IsPropertyVisible implementation hides fields that do not
 * apply to the current Type and PresetProvider, so those two properties steer what the editor
 * shows.
 */
using System;
using System.Collections.Generic;

using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using System.Runtime.CompilerServices;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;
using System.ComponentModel;
using Integriti.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("External Authentication Provider", "External Authentication Providers")]
    [IXLAVO.ORM.Mapping.Table]
    public class ExternalAuthenticationProvider : IXLAVO.ORM.DBObject, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Each new instance gets a fresh Guid, so an unsaved provider already has a usable key.
        /// Enabled, ForceLoginPrompt and EnableAutomaticOperatorCreation start true. PresetProvider
        /// starts as EntraID through its initializer.
        /// </summary>
        public ExternalAuthenticationProvider()
        {
            ID = Guid.NewGuid();
            Enabled = true;
            ForceLoginPrompt = true;
            EnableAutomaticOperatorCreation = true;
        }
        [IXLAVO.ORM.Mapping.PrimaryKey]
        public Guid ID { get; set; }

        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Name")]
        [IXLAVO.ORM.Mapping.Column()]
        [IRCategory("General")]
        public string Name { get; set; }
        [IRDisplayName("Enabled")]
        [IRDescriptionAttribute("Specify whether this provider can be used for logging in.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IXLAVO.ORM.Mapping.Column()]
        [IRCategory("General")]
        public bool Enabled { get; set; } // bit
        [IRDescription("Specify the type of the authentication provider.")]
        [IRDisplayName("Provider Type")]
        [IRCategory("General")]
        [Column()]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public ExternalAuthenticationProviderType Type { get; set; }
        [Column]
        [IRDisplayName("Domain")]
        [IRDescription("Optionally specify the additional Domain to allow Active Directory Authentication against.  This is in addition to the Domain the Application Server resides in.")]
        [IRCategory("Active Directory")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public string ActiveDirectoryDomain { get; set; }
        [IRDisplayName("Label")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("OAuth")]
        [IRDescription("Specify the label shown in login forms for this provider, shown after 'Log in with'. If left blank, the name will be shown by default.")]
        [Column()]
        public string Label { get; set; }
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Specify a preset OAuth provider to use for authorisation or Custom to provide custom OpenID Connect details.")]
        [IRDisplayName("OAuth Provider")]
        [IRCategory("OAuth")]
        [Column]
        public PresetOAuthProvider PresetProvider { get; set; } = PresetOAuthProvider.EntraID;
        [IRCategory("OAuth")]
        [IRDisplayName("Tenant ID")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [Column()]
        public string EntraIdTenant { get; set; }
        [IRCategory("OAuth")]
        [IRDisplayName("Okta Domain")]
        [Column()]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public string OktaDomain { get; set; }
        [IRCategory("OAuth")]
        [IRDisplayName("Issuer URL")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [Column()]
        public string IssuerURL { get; set; }
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Client ID")]
        [Column()]
        [IRCategory("OAuth")]
        public string ClientID { get; set; }
        /// <summary>
        /// Persisted column with no display attributes. Editors reach it through ClientSecret_UI
        /// rather than directly.
        /// </summary>
        [Column]
        public string ClientSecretEncrypted { get; set; }
        [PasswordPropertyText(true)]
        [IRCategory("OAuth")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Client Secret")]
        public string ClientSecret_UI
        { 
            // Returns the sentinel whenever a protected secret exists and an empty string
            // otherwise, so the stored value is never handed to the editor.
            get
            {
                if (!string.IsNullOrEmpty(ClientSecretEncrypted))
                    return PASSWORD_SENTINEL_VALUE;
                else
                    return "";
            }
            set
            {
                // When the editor writes back the unchanged mask, the stored secret is kept. Any
                // other value is protected and replaces it. For example, typing "abc" stores
                // CryptoServices.Protect("abc"), and the next read shows "********".
                if (!PASSWORD_SENTINEL_VALUE.Equals(value))
                {
                    ClientSecretEncrypted = CryptoServices.Protect(value);
                }
            }
        }
        /// <summary>
        /// The getter returns this value and the setter compares against it, so both depend on it
        /// staying the same.
        /// </summary>
        public const string PASSWORD_SENTINEL_VALUE = "********";
        [Column]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Always Require Password")]
        [IRCategory("OAuth")]
        [IRDescription("Specify whether users will always be required to verify their credentials, where supported by the provider. If deselected, authorisation may complete without any user prompts if a login session with the provider already exists.")]
        public bool ForceLoginPrompt { get; set; }
        [IRCategory("OAuth")]
        [Column]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Automatic Operator Creation")]
        [IRDescription("Specify whether external users who do not match an existing Operator but do match defined Groups will have an Operator account automatically created to log in.")]
        public bool EnableAutomaticOperatorCreation { get; set; }
        /// <summary>
        /// Child groups are saved with the provider as a one-to-many composition. The initializer
        /// keeps the list non-null on a new instance.
        /// </summary>
        [Composition]
        [IRCategory("OAuth")]
        [IRDisplayName("Groups")]
        [IRDescription("Specify associations to automatically assign an Operator Type to newly-created Operators based on their group membership in the external system.")]
        [TypeConverter(typeof(ListExpandableObjectConverter))]
        [OneToMany]
        public List<ExternalAuthenticationGroup> Groups { get; set; } = new List<ExternalAuthenticationGroup>();

        public string GetIssuerUrl()
        {
            switch (PresetProvider)
            {
                case PresetOAuthProvider.EntraID:
                    return "https://login.microsoftonline.com/" + (string.IsNullOrEmpty(EntraIdTenant) ? "common" : EntraIdTenant) + "/v2.0";
                case PresetOAuthProvider.Okta:
                    return "https://" + OktaDomain + "/";
                case PresetOAuthProvider.Google:
                    return "https://accounts.google.com/";
                default:
                    return IssuerURL;
            }
        }
        /// <summary>
        /// Only the three presets have an icon. Custom and any other value yield null, so callers
        /// must handle a missing icon.
        /// </summary>
        public Uri GetIconUri()
        {
            switch (PresetProvider)
            {
                case PresetOAuthProvider.EntraID:
                    return new Uri("https://microsoft.com/favicon.ico");
                case PresetOAuthProvider.Okta:
                    return new Uri("https://www.okta.com/favicon.ico");
                case PresetOAuthProvider.Google:
                    return new Uri("https://www.google.com/favicon.ico");
                default:
                    return null;
            }
        }
        /// <summary>
        /// An explicit interface implementation, so it can only be called through
        /// IDynamicPropertyVisibility, not on the class directly.
        /// </summary>
        bool IDynamicPropertyVisibility.IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                // The extra domain is shown only for the Active Directory provider type.
                case nameof(ActiveDirectoryDomain): return Type == ExternalAuthenticationProviderType.ActiveDirectoryDomain;
                case nameof(Label):
                case nameof(PresetProvider):
                case nameof(ClientID):
                case nameof(ClientSecret_UI):
                case nameof(ForceLoginPrompt):
                case nameof(Groups):
                    // The shared OAuth fields appear for either of the two OAuth flow types and
                    // are hidden for every other type.
                    switch (Type)
                    {
                        case ExternalAuthenticationProviderType.OAuth_Authorization_Code_flow_with_Proof_Key_for_Code_Exchange:
                        case ExternalAuthenticationProviderType.OAuth_Resource_Owner_Password:
                            return true;
                    }
                    return false;
                // The issuer is editable only for a Custom preset, matching GetIssuerUrl, which
                // ignores IssuerURL for EntraID, Okta and Google.
                case nameof(IssuerURL): 
                    switch (Type)
                    {
                        case ExternalAuthenticationProviderType.OAuth_Authorization_Code_flow_with_Proof_Key_for_Code_Exchange:
                        case ExternalAuthenticationProviderType.OAuth_Resource_Owner_Password:
                            return PresetProvider == PresetOAuthProvider.Custom;
                    }
                    return false;
                // The tenant matters only to the EntraID branch of GetIssuerUrl, so it is shown
                // only for that preset under an OAuth type.
                case nameof(EntraIdTenant):
                    switch (Type)
                    {
                        case ExternalAuthenticationProviderType.OAuth_Authorization_Code_flow_with_Proof_Key_for_Code_Exchange:
                        case ExternalAuthenticationProviderType.OAuth_Resource_Owner_Password:
                            return PresetProvider == PresetOAuthProvider.EntraID;
                    }
                    return false;
                // The Okta domain feeds the Okta branch of GetIssuerUrl and is shown only when
                // that preset is chosen under an OAuth type.
                case nameof(OktaDomain):
                    switch (Type)
                    {
                        case ExternalAuthenticationProviderType.OAuth_Authorization_Code_flow_with_Proof_Key_for_Code_Exchange:
                        case ExternalAuthenticationProviderType.OAuth_Resource_Owner_Password:
                            return PresetProvider == PresetOAuthProvider.Okta;
                    }
                    return false;
            }
            // Properties not named above are always shown. This covers Name, Enabled, Type and
            // EnableAutomaticOperatorCreation, so automatic operator creation stays visible even
            // for Active Directory providers.
            return true;
        }

        /// <summary>
        /// Display text in lists is the provider name. It is null until a name is set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

}
