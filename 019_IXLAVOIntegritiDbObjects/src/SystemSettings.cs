/*
 * Defines the persisted, audited settings record that holds the system's authentication and other
 * system-wide options, with one Guid primary key. Each public property reads and writes a private
 * backing field directly, with no validation or checks between related options. The attributes on
 * each property give the ORM its column or relation mapping and give the settings editor the
 * category, display name, description and visibility to use. Two string properties carry Obsolete
 * attributes pointing to the external provider list, and both are hidden from the editor.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [Audit(Enabled = true)]
    [EntityDisplayName("System Settings", "System Settings")]
    [Table]
    public partial class SystemSettings : DBObject, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Every new instance gets a fresh identifier, so a record built in code has a distinct key
        /// before it is stored.
        /// </summary>
        public SystemSettings()
        {
            // Any later assignment through ID replaces this value, because the property writes
            // straight to settingsId.
            ID = Guid.NewGuid();
        }

        #region Back Fields

        /// <summary>
        /// Holds the value exposed by ID, the column marked as the primary key.
        /// </summary>
        private System.Guid settingsId;
        private bool builtInAuthEnabled;
        private bool adAuthEnabled;
        private bool oAuthFlag;
        private bool ssoFlag;
        private bool extraDomainCredentialsEnabled;
        private string extraDomainList;
        private string oauthIssuerUrl;
        private string oauthClientName;
        private string oauthClientRedirect;
        private TwoFactorAuthMode twoFactorMode;
        private string passwordPolicyText;
        private string lockoutMessage;
        private string signOnBanner;
        private string supportContactText;
        private string sessionTimeoutText;
        private SecurityPolicy operatorPasswordPolicy;
        private SecurityPolicy pinPolicy;
        private string defaultLanguageCode;
        private bool twoFactorRequired;
        private CommunicationService emailService;
        private bool autoLockoutEnabled;
        private CommunicationService smsService;
        private ZoneStates.ZoneStateVisibilityMode zoneVisibilityMode;
        private HealthMonitorSettings healthMonitorConfig;
        private NavigationTreeSortingOption treeSortOrder;
        private RequiredControllerFirmwarePreference firmwarePreference;
        private int operatorSessionMinutes;
        private int maxLoginAttempts;
        private int passwordMinLength;
        private int lockoutMinutes;
        private int reauthIntervalMinutes;
        private int pinLength;
        private int idleTimeoutSeconds;
        private int alarmRetentionDays;
        private string timeZoneName;
        private long maxUploadBytes;
        private System.Guid defaultSiteId;
        /// <summary>
        /// Starts as an empty list so that reading ExternalAuthenticationProviders on a new
        /// instance gives an empty collection rather than null; the setter accepts any value,
        /// including null.
        /// </summary>
        private List<ExternalAuthenticationProvider> externalProviderList =
            new List<ExternalAuthenticationProvider>();
        private List<ExtraColumnConfig> extraColumnList = new List<ExtraColumnConfig>();

        #endregion Back Fields

        /// <summary>
        /// The getter and setter do no checks, so an empty Guid can be assigned here.
        /// </summary>
        [PrimaryKey]
        public System.Guid ID
        {
            get => settingsId;
            set => settingsId = value;
        }

        #region User Interface Properties

        /// <summary>
        /// Enable to allow Operators to be authenticated against credentials stored internally in the Integriti database.
        /// </summary>
        [ORM.Mapping.Column]
        [IRCategory("Authentication")]
        [IRDisplayName("Allow Built-In Authentication")]
        [IRDescription(
             "Enable to allow Operators to be authenticated against credentials stored internally in the Integriti database.")]
        public bool EnableBuiltInAuthentication
        {
            // The flag is stored on its own; nothing here ties it to the other authentication
            // flags, so all of them may be off at once.
            get => builtInAuthEnabled;
            set => builtInAuthEnabled = value;
        }

        /// <summary>
        /// Enable to allow Operators to be authenticated against a specified Windows Active Directory (LDAP) domain
        /// </summary>
        [ORM.Mapping.Column]
        [IRCategory("Authentication")]
        [IRDisplayName("Allow Active Directory Authentication")]
        [IRDescription(
"Enable to allow Operators to be authenticated against a specified Windows Active Directory (LDAP) domain. \r\n" +
"By default Operators will be authenticated against the AD domain the Application Server resides in. Optionally specify addition domains in the 'Additional AD Domains' property.\r\n" +
"Where an Operator with an Authentication Mode of Active Directory matching SSO Username has not already been created, one will be automatically created in the case that an Operator Type exists with an AD Group specified that the AD User is a member of.")]
        public bool EnableADAuthentication
        {
            // Stored independently of AuthenticationSSO and of the extra-domain settings; those
            // read their own fields and never consult this one.
            get => adAuthEnabled;
            set => adAuthEnabled = value;
        }

        /// <summary>
        /// Enable to allow Operators to be authenticated against a specified OAuth authentication server
        /// </summary>
        [ORM.Mapping.Column]
        [IRCategory("Authentication")]
        [IRDisplayName("Allow OAuth Authentication")]
        [IRDescription(
"Enable to allow Operators to be authenticated against a specified OAuth authentication server using OAuth 2.0 and Open ID Connect.\r\n" +
"An Operator must be pre-created for all Operators that will be authenticating against the OAuth system with their Authentication mode set to OAuth and the SSO Username set to the Operator's username in the OAuth system.")]
        public bool EnableOAuthAuthentication
        {
            // Only the flag is kept here; the obsolete OAuthIssuer string and the provider list
            // are separate properties with their own fields.
            get => oAuthFlag;
            set => oAuthFlag = value;
        }

        /// <summary>
        /// Unlike the boolean settings, this property has no Column attribute; it is marked as a
        /// one-to-many relation and as a composition, so its entries are treated as child records
        /// of this settings record.
        /// </summary>
        [IRCategory("Authentication")]
        [IRDescription("Specify external domains or providers to be used for Active Directory or OAuth authentication.")]
        [IRDisplayName("External Authentication Providers")]
        [ORM.Mapping.OneToMany]
        [ORM.Entity.Changes.Composition]
        public List<ExternalAuthenticationProvider>
            ExternalAuthenticationProviders
        {
            // Returns the live list, so callers that add or remove providers change this
            // instance's collection directly.
            get => externalProviderList;
            set => externalProviderList = value;
        }

        /// <summary>
        /// Allow Authentication With Current Windows User
        /// </summary>
        [ORM.Mapping.Column]
        [IRCategory("Active Directory Authentication")]
        [IRDescription("When set, and Active Directory Authentication is enabled, users can sign on with their currently logged on windows account")]
        [IRDisplayName("Allow Login With Current Windows User")]
        public bool AuthenticationSSO
        {
            // The description ties this to Active Directory being enabled, but the getter returns
            // the stored flag without checking EnableADAuthentication.
            get => ssoFlag;
            set => ssoFlag = value;
        }

        /// <summary>
        /// Whether or not the Application Server service user, which currently authenticates against the
        /// AD domain hosting the Application server should be the only user to be used when connecting 
        /// to additional authentication domains
        /// </summary>
        [ORM.Mapping.Column]
        [IRCategory("Active Directory Authentication")]
        [IRDescription(
            "If not set, the user the Application Server service runs as is used to connect to the remote domains (requiring an appropriate trust relationship)")]
        [IRDisplayName("Use User Credentials To Connect To Extra Domains")]
        public bool UseUserCredentialsToConnectToExtraDomains
        {
            // Returns the stored flag as it stands; the description explains what false means, and
            // this code does not enforce any trust-relationship requirement.
            get => extraDomainCredentialsEnabled;
            set => extraDomainCredentialsEnabled = value;
        }

        /// <summary>
        /// Additional Authentication Domains
        /// </summary>
        [ORM.Mapping.Column]
        [IRCategory("Active Directory Authentication")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [IRDescription("Optionally specify additional Domains to allow Active Directory Authentication against.  Separate multiple entries with a semicolon (;)  These are in addition to the Domain the Application Server resides in.")]
        [Obsolete("This property is being replaced with the ExternalAuthenticationProvider table.")]
        [IRDisplayName("Additional AD Domains (Optional)")]
        public string ExtraAuthenticationDomains
        {
            // The string is kept exactly as assigned; nothing here splits it on semicolons, trims
            // entries or checks that a named domain exists.
            get => extraDomainList;
            set => extraDomainList = value;
        }

        /// <summary>
        /// The issuer url of the operator OAuth service
        /// </summary>
        [ORM.Mapping.Column]
        [IRCategory("OAuth Authentication")]
        [Visibility(VisLevel.Hidden)]
        [IRDescription("Enter the Issuer from the OAuth system to authenticate against. This can be found in the OAuth system's configuration, and takes the form of a URL to the authentication system.")]
        [Obsolete("This property is being replaced with the ExternalAuthenticationProvider table.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [IRDisplayName("OAuth Issuer")]
        public string OAuthIssuer
        {
            // Obsolete raises compiler warnings for code that uses this property, while
            // EditorBrowsable Never, Browsable false and the Hidden visibility level keep it out
            // of code completion and the property editor.
            get => oauthIssuerUrl;
            set => oauthIssuerUrl = value;
        }

        #endregion User Interface Properties
    }
}
