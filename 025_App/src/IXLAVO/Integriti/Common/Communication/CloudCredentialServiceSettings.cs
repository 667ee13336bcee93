/*
 * Configures a cloud credential handler. CloudCredentialServiceSettings wraps one polymorphic
 * CloudCredentialSettings object and adds email and SMS invitation options. Each invitation
 * channel counts as enabled only when both its sender service and its body format are set.
 * CloudCredentialSettings provides a factory and password encryption with a fixed key.
 * HIDMobileCredentialSettings uses that encryption to store its client secret in encrypted form
 * only, and works out its endpoints, application id and version strings from ClientPortalVersion
 * and PortalEnvironment. CommonMessageServiceSettings holds separate retry timing.
 */
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Xml.Serialization;
using static IXLAVO.Integriti.Common.Communication.ActiveDirectorySettings;

namespace IXLAVO.Integriti.Common.Communication
{
    public class CloudCredentialServiceSettings : CommunicationServiceSettings
    {
        public CloudCredentialServiceSettings() {
        }

        [Visibility(VisLevel.InvisibleReadOnly)]
        [IRCategory("Connection Settings")]
        [IRDisplayName("Connection Settings")]
        [IRDescription("Configure the connection details for the selected Cloud Credential service.")]
        public CloudCredentialSettings Settings { get; set; } = CloudCredentialSettings.GenerateNewSettings(DbObjects.CloudCredentialType.HIDMobileCredential);



        [Visibility(VisLevel.InvisibleReadOnly)]
        [IRCategory("Email Invitations")]
        [IRDisplayName("Email Custom Field")]
        [IRDescription("Select the Email Address Custom Field to use by default when acquiring cards from this Cloud Credential service. The Custom Field selected will be used to automatically populate the email address used in the Acquire Cloud Credential dialogue.")]
        public DbObjects.SerializedIntegritiObjectRef<DbObjects.CustomFieldDefinition> EmailCustomField { get; set; } = null;

        [IRCategory("Email Invitations")]
        [IRDisplayName("Email Sender Handler")]
        [IRDescription("Selected the Communication Handler to send email invitations through.")]
        public DbObjects.SerializedIntegritiObjectRef<DbObjects.CommunicationService> EmailSenderService { get; set; } = null;

        [IRCategory("Email Invitations")]
        [IRDisplayName("Email Invitation Format")]
        [IRDescription("Enter the message to use as the body of email invitation messages sent using this Communication Service.")]
        [FormatString(FormatType = typeof(DbObjects.Contexts.CloudCredentialInvitationContext))]
        public string EmailInvitationFormat { get; set; } = null;

        [IRCategory("Email Invitations")]
        [IRDisplayName("Email Subject Format")]
        [IRDescription("Enter the text to use as the subject of email invitation messages sent using this Communication Service.")]
        [FormatString(FormatType = typeof(DbObjects.Contexts.CloudCredentialInvitationContext))]
        public string EmailSubjectFormat { get; set; } = null;

        /// <summary>
        /// Computed and get-only, so XmlSerializer skips it. A sender service with a format of "
        /// " still counts as disabled, because whitespace-only formats fail the check.
        /// </summary>
        public bool EmailInvitationEnabled { get
            { 
                return (this.EmailSenderService != null) && !String.IsNullOrWhiteSpace(this.EmailInvitationFormat);
            } }



        [IRCategory("SMS Invitations")]
        [IRDisplayName("Mobile Number Custom Field")]
        [IRDescription("Select the Phone Number Custom Field to use by default when acquiring cards from this Cloud Credential service. The Custom Field selected will be used to automatically populate the phone number used in the Acquire Cloud Credential dialogue.")]
        public DbObjects.SerializedIntegritiObjectRef<DbObjects.CustomFieldDefinition> MobileNumberCustomField { get; set; } = null;

        [IRCategory("SMS Invitations")]
        [IRDisplayName("SMS Sender Handler")]
        [IRDescription("Selected the Communication Handler to send SMS invitations from through.")]
        public DbObjects.SerializedIntegritiObjectRef<DbObjects.CommunicationService> SMSSenderService { get; set; } = null;

        [IRCategory("SMS Invitations")]
        [IRDisplayName("SMS Invitation Format")]
        [IRDescription("Enter the message to use as the body of SMS invitation messages sent using this Communication Service.")]
        [FormatString(FormatType = typeof(DbObjects.Contexts.CloudCredentialInvitationContext))]
        public string SMSInvitationFormat { get; set; } = null;

        /// <summary>
        /// Same rule as EmailInvitationEnabled, applied to the SMS sender service and format.
        /// </summary>
        public bool SMSInvitationEnabled{ get
            { 
                return (this.SMSSenderService != null) && !String.IsNullOrWhiteSpace(this.SMSInvitationFormat);
            } }
    }

    /// <summary>
    /// XmlInclude registers the concrete subclass so XmlSerializer can write and read the abstract
    /// Settings property by its actual type.
    /// </summary>
    [TypeConverter(typeof(DbObjects.DisplayNameExpandableObjectConverter))]
    [XmlInclude(typeof(HIDMobileCredentialSettings))]
    public abstract class CloudCredentialSettings
    {
        /// <summary>
        /// One fixed key shared by all instances, so text encrypted by one settings object decrypts
        /// in any other. The field is private, so it is not serialized.
        /// </summary>
        readonly Guid ENCRYPTION_KEY = new Guid("823069E9-63AF-4BF0-94DA-195D3A299045");

        protected CloudCredentialSettings() { }

        /// <summary>
        /// Only HIDMobileCredential is supported. Any other type throws
        /// InvalidEnumArgumentException, and the message includes that type's enum description.
        /// </summary>
        public static CloudCredentialSettings GenerateNewSettings(DbObjects.CloudCredentialType credentialServiceType)
        {
            if(credentialServiceType == DbObjects.CloudCredentialType.HIDMobileCredential)
            {
                return new HIDMobileCredentialSettings()
                {
                    ClientPortalVersion = HIDPortalVersion.Origo_2_2
                };
            }
            else
            {
                throw new InvalidEnumArgumentException("Could not find and configure for unknown Cloud Credential type . " + EnumDescriptionTypeConverter.GetEnumDescription(credentialServiceType) + " ");
            }
        }

        public abstract string GenerateInvitationLink(string invitationCode);

        public abstract DbObjects.CloudCredentialType CredentialServiceType { get; }


        /// <summary>
        /// Shows the service type's enum description rather than the class name.
        /// </summary>
        public override string ToString()
        {
            return EnumDescriptionTypeConverter.GetEnumDescription(this.CredentialServiceType);
        }


        /// <summary>
        /// Creates a fresh EasyCrypto for each call. The same resource string 11007 and null
        /// argument are passed here and in DecryptPassword, and the two calls must stay matched for
        /// stored secrets to decrypt.
        /// </summary>
        public string EncryptPassword(string password)
        {
            var crypto = new EasyCrypto(ENCRYPTION_KEY);
            return crypto.Encrypt(password, ResourceStrings.GetString(11007), null);
        }

        public string DecryptPassword(string encryptedPassword)
        {
            var crypto = new EasyCrypto(ENCRYPTION_KEY);
            // When decryption fails, the input is returned as-is rather than throwing, so an
            // undecryptable stored value comes back unchanged.
            if (crypto.TryDecrypt(encryptedPassword, out var decoded, ResourceStrings.GetString(11007), null)) return decoded;
            return encryptedPassword;
        }
    }

    public partial class HIDMobileCredentialSettings : CloudCredentialSettings, DbObjects.IDynamicPropertyVisibility
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the subclass named
        /// through XmlInclude.
        /// </summary>
        public HIDMobileCredentialSettings() { }

        public override DbObjects.CloudCredentialType CredentialServiceType { get { return DbObjects.CloudCredentialType.HIDMobileCredential; } }

        [IRCategory("State Monitoring")]
        [IRDisplayName("Poll Frequency (S)")]
        [IRDescription("Select how often (in seconds) this Communication Handler should poll for changes to card state from the HID system.")]
        [Range(30, int.MaxValue)]
        public int PollFrequency { get; set; } = 300;


        [IRCategory("Connection Settings")]
        [IRDisplayName("HID Client Portal Version")]
        [IRDescription("Set the Client Portal Version used for this Integration\n\n" +
            "Authentication:\nSIS and Origo ActivID IDP - \"https://idp.hidglobal.com/idp/SISDOMAIN/authn/token\"" +
            "\nOrigo AWS IDP - \"https://cert.api.origo.hidglobal.com/authentication/customer/{customer_id}/token\"" +
            "\nCustom - Uses the URL specified in 'Custom Authentication Endpoint'" +
            "\n\nRequests:\nSIS and Origo ActivID IDP - \"https://ma.api.assaabloy.com/credential-management/customer\"" +
            "\nOrigo AWS IDP - \"https://cert.mi.api.origo.hidglobal.com/credential-management/customer\"" +
            "\nCustom - Uses the URL specified in 'Custom Request Endpoint'")]
        public HIDPortalVersion ClientPortalVersion { get; set; }

        [IRCategory("Connection Settings")]
        [IRDisplayName("HID Client Portal Environment")]
        [IRDescription("Select the environment of the HID Client Portal to connect to.")]

        public HIDPortalEnvironment PortalEnvironment { get; set; }


        [IRCategory("Connection Settings")]
        [IRDisplayName("Authentication Endpoint")]
        [IRDescription("The endpoint URL used for Authentication.")]
        [ReadOnly(true)]   // Description editor for information purposes only
        public string AuthenticationEndpoint 
        {   get
            {
                // SecureIdentityServices and Origo share one base path, which gets a suffix only
                // for PreProduction. Origo_2_2 picks a host by environment and puts CustomerId
                // into the path; a null CustomerId gives an empty path segment, and any
                // environment outside the three cases falls through to the production host.
                // CustomURL returns CustomAuthEndpoint, which may be null, and any other version
                // returns "".
                switch (this.ClientPortalVersion)
                {
                    case HIDPortalVersion.SecureIdentityServices:
                    case HIDPortalVersion.Origo:
                        var baseEndpoint = "https://idp.hidglobal.com/idp/AUTHID-HAM-CONT-SIS/Origo" +
                            (this.PortalEnvironment == HIDPortalEnvironment.PreProduction ? "-Production" : "");
                        
                        return baseEndpoint + "/authn/token";
                    case HIDPortalVersion.Origo_2_2:
                        switch (this.PortalEnvironment)
                        {
                            case HIDPortalEnvironment.Cert:
                                return "https://cert.api.origo.hidglobal.com/authentication/customer/" + this.CustomerId + "/token";
                            case HIDPortalEnvironment.PreProduction:
                                return "https://qa.api.origo.hidglobal.com/authentication/customer/" + this.CustomerId + "/token";
                            case HIDPortalEnvironment.Production:
                            default:
                                return "https://api.origo.hidglobal.com/authentication/customer/" + this.CustomerId + "/token";
                        }
                    case HIDPortalVersion.CustomURL:
                        return this.CustomAuthEndpoint;
                    default:
                        return "";
                }
            }
        }

        [IRCategory("Connection Settings")] 
        [IRDisplayName("Custom Authentication Endpoint URL")]
        [IRDescription("When using 'Custom URL' Endpoints, this string will be used as the Endpoint URL for authentication.")]
        public string CustomAuthEndpoint { get; set; } = null;


        [IRCategory("Connection Settings")]
        [ReadOnly(true)]   // Description editor for information purposes only
        [IRDisplayName("Request Endpoint")]
        [IRDescription("The endpoint URL used for credential requests.")]
        public string RequestEndpoint
        {
            get
            {
                // Same version and environment selection as AuthenticationEndpoint, except that
                // the Origo_2_2 paths do not include CustomerId.
                switch (this.ClientPortalVersion)
                {
                    case HIDPortalVersion.SecureIdentityServices:
                    case HIDPortalVersion.Origo:
                        var baseEndpoint = "https://idp.hidglobal.com/SIS" +
                            (this.PortalEnvironment == HIDPortalEnvironment.PreProduction ? "-PreProduction" : "");
                        
                        return baseEndpoint + "/rest/amm";
                    case HIDPortalVersion.Origo_2_2:
                        switch (this.PortalEnvironment)
                        {
                            case HIDPortalEnvironment.Cert:
                                return "https://cert.api.origo.hidglobal.com/credential-management/customer";
                            case HIDPortalEnvironment.PreProduction:
                                return "https://qa.api.origo.hidglobal.com/credential-management/customer";
                            case HIDPortalEnvironment.Production:
                            default:
                                return "https://api.origo.hidglobal.com/credential-management/customer";
                        }
                    case HIDPortalVersion.CustomURL:
                        return this.CustomRequestEndpoint;
                    default:
                        return "";
                }
            }
        }

        [IRCategory("Connection Settings")]
        [IRDisplayName("Custom Request Endpoint URL")]
        [IRDescription("When using 'Custom URL' Endpoints, this string will be used as the Endpoint URL for requests.")]
        public string CustomRequestEndpoint { get; set; } = null;


        [IRCategory("Connection Settings")]
        [IRDisplayName("Client Id")]
        [IRDescription("Enter the User ID of the HID System account to connect to the HID Mobile Credential Service as.")]
        public string ClientId { get; set; }



        [IRCategory("Connection Settings")]
        [IRDisplayName("Client Secret")]
        [IRDescription("Enter the Client Secret used to authenticate the connection to the HID Mobile Credential service. This is the password configured for connecting to the HID Mobile Credential portal.")]
        [XmlIgnore]
        [PasswordPropertyText(true)]
        public string ClientSecret 
        { 
            // An empty stored value returns "" without trying decryption; otherwise the base class
            // decrypts it and falls back to the stored text.
            get => string.IsNullOrEmpty(this.ClientSecretEncrypted) ? "" :  base.DecryptPassword(this.ClientSecretEncrypted); 
            // Every assignment re-encrypts, so ClientSecretEncrypted changes whenever this setter
            // runs.
            set => this.ClientSecretEncrypted = base.EncryptPassword(value ); 
        }

        /// <summary>
        /// The only persisted form of the secret, since ClientSecret is XmlIgnore'd; it must remain
        /// a public read/write property to be serialized.
        /// </summary>
        public string ClientSecretEncrypted { get; set; }

        [IRCategory("Connection Settings")]
        [IRDisplayName("Organisation Id")]
        [IRDescription("Select the Organisation/Customer Id to use for this site. This identifies which credential pools and Users will be loaded from the HID Mobile Credential service.")]
        public string CustomerId { get; set; }


        [IRCategory("Invitations")]
        [IRDisplayName("Send HID Invitations")]
        [IRDescription("Set to true to send/resend invitations through the HID portal.")]
        public bool SendHIDInvitations { get; set; } = false;

        [IRCategory("Invitations")]
        [IRDisplayName("Invitation Link")]
        [IRDescription("Enter the Invitation Link configured in the HID Portal's Mobile Credential settings. This is only necessary if sending invitations through Integriti. The invitation code will be inserted at the end of the specified invitation link.")]
        public string InvitationLink { get; set; } = "https://www.passb.com/t/";



        /// <summary>
        /// Appends the code directly with no separator, so the configured link must already end
        /// where the code belongs. A null code leaves the link unchanged.
        /// </summary>
        public override string GenerateInvitationLink(string invitationCode) { return this.InvitationLink + invitationCode; }


        public bool IsOrigoPortalVersion
        {
            get
            {
                // True for Origo and Origo_2_2 only. CustomURL is excluded here even though it
                // shares the Origo_2_2 id and version strings below.
                return (this.ClientPortalVersion == HIDPortalVersion.Origo || this.ClientPortalVersion == HIDPortalVersion.Origo_2_2);
            }
        }
        public string ApplicationID
        {
            get
            {
                // SecureIdentityServices and any unlisted version get an empty id; Origo,
                // Origo_2_2 and CustomURL all share one fixed id.
                switch (this.ClientPortalVersion)
                {
                    case HIDPortalVersion.SecureIdentityServices:
                        return "";
                    case HIDPortalVersion.Origo:
                    case HIDPortalVersion.Origo_2_2:
                    case HIDPortalVersion.CustomURL:
                        return "mobile-app-id";
                    default:
                        return "";
                }
            }
        }


        public string ApplicationVersion
        {
            get
            {
                // Origo sends the bare version "1.0", while Origo_2_2 and CustomURL send
                // "service=3.0". SecureIdentityServices returns "" here even though
                // GetPortalVersionString maps it to "2.0".
                switch (this.ClientPortalVersion)
                {
                    case HIDPortalVersion.SecureIdentityServices:
                        return "";
                    case HIDPortalVersion.Origo:
                        return GetPortalVersionString(this.ClientPortalVersion);
                    case HIDPortalVersion.Origo_2_2:
                    case HIDPortalVersion.CustomURL:
                        return "service=" + GetPortalVersionString(this.ClientPortalVersion);
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Throws a plain Exception for any version outside the four listed, naming it by its enum
        /// description.
        /// </summary>
        public static string GetPortalVersionString(HIDPortalVersion version)
        {
            switch (version)
            {
                case HIDPortalVersion.Origo:
                    return "1.0";
                case HIDPortalVersion.Origo_2_2:
                case HIDPortalVersion.CustomURL:
                    return "3.0";
                case HIDPortalVersion.SecureIdentityServices:
                    return "2.0";
                default:
                    throw new System.Exception("Could not find and configure for unknown Client Portal Version . " + EnumDescriptionTypeConverter.GetEnumDescription(version) + " ");
            }
        }

        /// <summary>
        /// Lets the property editor switch between the computed endpoints and the custom endpoint
        /// fields: the computed ones show unless CustomURL is selected, and the custom ones show
        /// only for CustomURL. Every other property stays visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(HIDMobileCredentialSettings.AuthenticationEndpoint):
                case nameof(HIDMobileCredentialSettings.RequestEndpoint):
                    return this.ClientPortalVersion != HIDPortalVersion.CustomURL;

                case nameof(HIDMobileCredentialSettings.CustomAuthEndpoint):
                case nameof(HIDMobileCredentialSettings.CustomRequestEndpoint):
                    return this.ClientPortalVersion == HIDPortalVersion.CustomURL;

                default: return true; 
            }
        }
    }

    [TypeConverter(typeof(DbObjects.DisplayNameExpandableObjectConverter))]
    public class CommonMessageServiceSettings
    {
        /// <summary>
        /// With these defaults, messages are retried every 15 minutes for 120 minutes, which the
        /// summary reports as 8 retries.
        /// </summary>
        public CommonMessageServiceSettings()
        {
            this.RetryRate = 15;
            this.StopRetryAfter = 120;
        }

        [IRDisplayName("Retry Rate (mins)")]
        [IRDescription("The time interval (in minutes) between attempting to resend messages")]
        public UInt32 RetryRate { get; set; }

        /// <summary>
        /// Declares a minimum of 1 minute.
        /// </summary>
        [IRDisplayName("Stop Retrying After (mins)")]
        [IRDescription("The amount of time (in minutes) to try to resend messages for")]
        [Range(1, int.MaxValue)]
        public UInt32 StopRetryAfter { get; set; }
        public override string ToString()
        {
            // Max retries is integer division, so 120/15 gives 8 and 100/15 gives 6. A RetryRate
            // of 0 reports 0 rather than dividing by zero.
            return TS.TranslateFS("Retry Rate: {0} Max Retry Time: {1} Max Retries: {2}", this.RetryRate, this.StopRetryAfter, (this.RetryRate == 0 ? 0 : this.StopRetryAfter / this.RetryRate));
        }
    }
}
