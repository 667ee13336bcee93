using System;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Stores a subset of the system settings
    /// </summary>
    public partial class SystemSettings : DBObject, IDynamicPropertyVisibility
    {
    
        #region Properties      
        /// <summary>
        /// Enables username and password authentication
        /// </summary>
        public bool EnableBuiltInAuthentication { get; set; }

        /// <summary>
        /// Enables active directory authentication
        /// </summary>
        public bool EnableADAuthentication { get; set; }

        /// <summary>
        /// Enables oauth authentication
        /// </summary>
        public bool EnableOAuthAuthentication { get; set; }
        
        /// <summary>
        /// The configured external authentication providers that can be used by the local identity provider
        /// </summary>
        public List<ExternalAuthenticationProvider> ExternalAuthenticationProviders { get; set; }

        /// <summary>
        /// Allows single sign on for built in and active directory authentication
        /// </summary>
        public bool AuthenticationSSO { get; set; }

        /// <summary>
        /// Allows fallover to use the user's login on extra AD domains
        /// </summary>
        public bool UseUserCredentialsToConnectToExtraDomains { get; set; }
        
        /// <summary>
        /// Additional active directory domains to connect to for authentication
        /// </summary>
        public string ExtraAuthenticationDomains { get; set; }
        
               
        
        /// <summary>
        /// The issuer tag
        /// </summary>
        [Unchecked]
        public string OAuthIssuer { get; set; }
           
        /// <summary>
        /// The issuer client ID
        /// </summary>
        [Unchecked]
        public string OAuthClientId { get; set; }

        /// <summary>
        /// Text shown on the external sign-in option.
        /// </summary>
        public string ExternalLoginLabel { get; set; }
                
        /// <summary>
        /// two factor authentication mode
        /// </summary>
        public TwoFactorAuthMode TwoFactorAuthenticationMode { get; set; }
        
        /// <summary>
        /// Email host to send emails with
        /// </summary>
        public string EmailHost { get; set; }
        
        /// <summary>
        /// Email username to send emails with
        /// </summary>
        public string EmailUserName { get; set; }

        /// <summary>
        /// Email password to send emails with
        /// </summary>
        public string EmailPassword { get; set; }
        
        /// <summary>
        /// Email port to send emails with
        /// </summary>
        public string EmailPort { get; set; }

        
        /// <summary>
        /// ID of a communication service instance for Telegram
        /// </summary>
        public string TelegramCommunicationServiceID { get; set; }
        
                        
        
               
        /// <summary>
        /// System minimum password length required 
        /// </summary>
        public SecurityPolicy PasswordMinimumLengthPolicy { get; set; }
        
        /// <summary>
        /// Match other saved passwords count
        /// </summary>
        public SecurityPolicy MatchOtherSavedPasswordsCountPolicy { get; set; }
        
        /// <summary>
        /// Password history period count
        /// </summary>
        public string PasswordHistoryPeriodCount { get; set; }

        /// <summary>
        /// Allows backend communications logging using the built in email service
        /// </summary>
        public bool AllowCommsLoggingToBuiltInEmailLogger { get; set; }
        
        /// <summary>
        /// Communication Service to send backend communications log emails to
        /// </summary>
        public CommunicationService CommsLoggingServiceAddress { get; set; }
        
        /// <summary>
        /// Allow alarm acknowledgement logging using the built in email service
        /// </summary>
        public bool AllowAlarmLoggingToBuiltInEmailLogger { get; set; }
        
        /// <summary>
        /// Communication Service to log alarm acknowledgements to
        /// </summary>
        public CommunicationService AlarmAcknowledgementLoggingServiceAddress { get; set; }
 

        /// <summary>
        /// Extra columns to show on the back-end events screen. A null or empty list adds no
        /// columns.
        /// </summary>
        [DisplayName("Back-end Events Screen Columns")]
        public List<ExtraColumnConfig> ExtraBackendEventColumns { get; set; }

        /// <summary>
        /// Controls the look of Zone States as CSS Animation classes affect the appearance of zone and controller summary page colours
        /// </summary>
        public ZoneStates.ZoneStateVisibilityMode ZoneStateVisibilityMode { get; set; }
        
        /// <summary>
        /// Controls the settings for the backend health monitor screen
        /// </summary>
        public HealthMonitorSettings HealthMonitorSettings { get; set; }
        
               
        /// <summary>
        /// The order of sub resouces in the navigation tree
        /// </summary>
        public NavigationTreeSortingOption TreeSortingOption { get; set; }
             

        /// <summary>
        /// Do not allow upload to a controller that is not upported by the firmware
        /// </summary>
        public RequiredControllerFirmwarePreference RequiresSupportArchitecture { get; set; }
        
        /// <summary>
        /// Maximum number of events to store per controller
        /// </summary>
        public int MaximumEventsPerController { get; set; }

        
        /// <summary>
        /// Maximum number of events to store per controller for Gui History Object Scence
        /// </summary>
        public int MaximumEventsPerControllerForGuiHistoryObject { get; set; }
        
        /// <summary>
        /// Delay in returning the initial events to the user
        /// </summary>
        public int EventReturnDelayMs { get; set; }
        
        /// <summary>
        /// The number of days after which events should be cleared up
        /// </summary>
        public int EventExpiryDays { get; set; }
        
        /// <summary>
        /// The timeoout of the web communications in mili-seconds
        /// </summary>
        public int WebSocketCommandTimeout { get; set; }
        
        /// <summary>
        /// The timeoout of the web communications in seconds
        /// </summary>
        public int WebSocketCommandTimeOutInterval { get; set; }

        /// <summary>
        /// Number of days to keep retained data.
        /// </summary>
        public int RetentionDays { get; set; }

        /// <summary>
        /// Polling interval, in seconds.
        /// </summary>
        public int PollIntervalSeconds { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Largest upload allowed, in bytes. This is a long, so it can hold sizes above 2 GB.
        /// </summary>
        public long MaxUploadBytes { get; set; }

        /// <summary>
        /// Identifier for this installation.
        /// </summary>
        public Guid InstallationId { get; set; }
        #endregion

        #region IDynamicPropertyVisibility implementation

        /// <summary>
        /// Returns the names of the settings that should be shown for the current state of this
        /// object. The set changes with TwoFactorAuthenticationMode and the two logging flags, so
        /// it has to be rebuilt whenever those values change.
        /// </summary>
        public IEnumerable<string> GetAllPropertyNames()
        {
            // A HashSet keeps each name only once. The order of the names returned is not
            // guaranteed, so callers should not rely on it.
            HashSet<string> requiredProperties = new HashSet<string>();


            // ExtraAuthenticationDomains and the comms logging flag are always returned, whatever
            // the authentication options are set to.
            requiredProperties.Add(nameof(ExtraAuthenticationDomains));
            requiredProperties.Add(nameof(AllowCommsLoggingToBuiltInEmailLogger));

            // Only Email and Telegram add fields here. Any other mode adds no message service
            // settings.
            switch (TwoFactorAuthenticationMode)
            {
                // Email two-factor needs all four email fields: host, port, user name and
                // password.
                case TwoFactorAuthMode.Email:
                    requiredProperties.Add(nameof(EmailHost));
                    requiredProperties.Add(nameof(EmailPort));
                    requiredProperties.Add(nameof(EmailUserName));
                    requiredProperties.Add(nameof(EmailPassword));
                    break;
                // Telegram two-factor needs only the communication service ID. The email fields
                // are left out unless some other rule adds them.
                case TwoFactorAuthMode.Telegram:
                    requiredProperties.Add(nameof(TelegramCommunicationServiceID));
                    break;
            }

            // The comms logging target is only relevant while comms logging is turned on, so it is
            // hidden when the flag is false.
            if (AllowCommsLoggingToBuiltInEmailLogger)
            {
                requiredProperties.Add(nameof(CommsLoggingServiceAddress));
            }

            // The alarm logging flag is always shown, and its target only appears while the flag
            // is true. This matches the comms logging rule above.
            requiredProperties.Add(nameof(AllowAlarmLoggingToBuiltInEmailLogger));
            if (AllowAlarmLoggingToBuiltInEmailLogger)
            {
                requiredProperties.Add(nameof(AlarmAcknowledgementLoggingServiceAddress));
            }

            // The OAuth issuer and client ID are returned even when EnableOAuthAuthentication is
            // false. Their visibility does not depend on that flag.
            requiredProperties.Add(nameof(OAuthIssuer));
            requiredProperties.Add(nameof(OAuthClientId));

            return requiredProperties;
        }

        #endregion
    }
}
