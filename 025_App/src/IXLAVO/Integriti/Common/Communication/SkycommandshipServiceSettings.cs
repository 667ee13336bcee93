/*
 * Configures a service that sends push notifications and hosts a local web API reached through a
 * sky tunnel. It sets session and refresh token lifetimes, the listening port, host name and
 * application path, and the device serial. The MessageHandler attribute names
 * SkytunnelDestinationProvider as its destination field retriever type. IsPropertyVisible lets an
 * editor hide the nested push settings while sending is disabled. ApplicationPath normalizes every
 * value assigned to it. GetSkySerial derives a serial from a product key and a Guid.
 */
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.ORM;
using IXLAVO.Util.Encoders;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;

namespace IXLAVO.Integriti.Common.Communication
{
    [MessageHandler(DestinationFieldRetrieverType = typeof(SkytunnelDestinationProvider))]
    public partial class SkycommandshipServiceSettings : CommunicationServiceSettings, ISkySerialized, IDynamicPropertyVisibility
    {
        [IRDisplayName("Enable Push Notification")]
        [IRCategory(category: "Push Notification Sender Configuration")]
        [IRDescription("Enable Push Notification sending service")]
        public bool EnablePushNotificationSender { get; set; } = true;

        /// <summary>
        /// The nested settings object exists from construction, so it is never null unless replaced
        /// with null.
        /// </summary>
        [IRCategory(category: "Push Notification Sender Configuration")]
        [IRDisplayName("Push Notification Settings")]
        public CommonMessageServiceSettings PushNotificationSenderSettings { get; set; } = new CommonMessageServiceSettings();

        /// <summary>
        /// Sessions last 60 minutes by default. The refresh settings below govern renewal after
        /// expiry.
        /// </summary>
        [IRCategory(category: "Web Api Security Settings")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        [IRDisplayName(".Session Expiry (Minutes)")]
        [IRDescription("The lifetime of an authenticated session. Expired sessions can be renewed by a Refresh Token automatically. the lifetime of authenticated sessions is recommended to be less than 60 minutes.")]
        public int AccessTokenLifetimeMinutes { get; set; } = 60;       

        /// <summary>
        /// Dns.GetHostName runs when each instance is constructed, so the default issuer is the
        /// name of the machine that created the object.
        /// </summary>
        [IRDescription("The issuer's name of the authenticated session token.")]
        [IRDisplayName(".Authenticaion Token Issuer")]
        [IRCategory(category: "Web Api Security Settings")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        public string TokenIssuer { get; set; } = Dns.GetHostName();
        [IRDisplayName(".Refresh Token Lifetime (Days)")]
        [IRDescription("A refresh token is used for renewing the authenticated session for the bounded device. This usually has a moderately life span.")]
        [IRCategory(category: "Web Api Security Settings")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        public int RefreshTokenLifetimeDays { get; set; } = 14;
        

        /// <summary>
        /// Of type double, so fractional days are allowed. The default of 7 is half of the 14-day
        /// refresh lifetime.
        /// </summary>
        [IRDescription("On refreshing an authenticated session, the Refresh Token's life time can be extended when it is near expiry.")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        [IRCategory(category: "Web Api Security Settings")]
        [IRDisplayName(".Refresh Token Renewal Time (Days)")]
        public double RenewRefreshTokenEveryXDays { get; set; } = 7;

        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        [IRDescription("Target audience's name for the authentication process")]
        [IRCategory(category: "Web Api Security Settings")]
        [IRDisplayName(".Audience of Authentication Token")]
        public string TokenAudience { get; set; } = "IRConnect-Client-Apps";

        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        [IRDescription("Only allow incoming http request if X-Client-Agent-Key is correct")]
        [IRCategory(category: "Web Api Security Settings")]
        [IRDisplayName(".Enable X-Client-Agent-Key check")]
        public bool EnableXClientAgentKeyCheck { get; set; } = true;
        /// <summary>
        /// This is the default listening port. The description advises restricting it to loopback
        /// by firewall.
        /// </summary>
        [IRDisplayName("Port Number")]
        [IRDescription("Use this port number for accepting loopback connections. This is intended to be used internally, and setting firewall to only allow loopback connections is recommended.")]
        [IRCategory(category: "Advanced Web Api Settings")]
        public int PortNumber { get; set; } = 834;

        [IRDescription("Use this domain name for accepting web requests. Must match the domain name of the SSL Certificate if HTTPS is used.")]
        [IRCategory(category: "Advanced Web Api Settings")]
        [IRDisplayName(".Web Host Domain Name")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        public string HostURL { get; set; } = "";
        /// <summary>
        /// The default is already in the form the ApplicationPath setter produces, with one leading
        /// and one trailing slash.
        /// </summary>
        public string _appPath = "/iss-skytunnel/";

        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        [IRDisplayName(".Max Long Poll Delay ms")]
        [IRCategory(category: "Advanced Web Api Settings")]
        public int MaxLongPollDelayMs { get; set; } = 30000;

        /// <summary>
        /// The minimum and maximum delays are set independently, and neither setter checks them
        /// against the other.
        /// </summary>
        [IRDisplayName(".Min Long Poll Delay ms")]
        [IRCategory(category: "Advanced Web Api Settings")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        public int MinLongPollDelayMs { get; set; } = 100;

        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        [IRDisplayName(".Long Poll Review Page Size")]
        [IRCategory(category: "Advanced Web Api Settings")]
        public int ReviewPageSize { get; set; } = 50;

        public SkycommandshipServiceSettings() { }

        [IRDescription("This is the Device Serial Number used by IXLAVO Connect. Cannot be changed")]
        [IRDisplayName("IXLAVO Connect Device Serial Number")]
        [IRCategory(category: "Basic Configuration")]
        [ReadOnly(true)]
        public string SkySerial { get; set; }

        /// <summary>
        /// The attribute describes a custom field on User, together with the defaults for its name,
        /// category and description. This property holds the reference to that field.
        /// </summary>
        [IRDisplayName("CF Email Address")]
        [IRDescription("Custom Field of Email address of user. Also used as IXLAVO Connect login")]
        [IRCategory(category: "Basic Configuration")]
        [CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.EmailAddress, EntityType = typeof(User), DefaultName = "Email Address", DefaultCategory = "Details", DefaultDescription = "The Email address of the user. Used as IXLAVO Connect Login")]
        public string CF_UserEmail { get; set; } 

        [IRDescription("Allow requests sent from non-loopback address.")]
        [IRDisplayName(".Allow NonLoopback Requests")]
        [IRCategory(category: "Web Api Security Settings")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        public bool AllowRequestsFromNonLoopbackAddress { get; set; }

        [IRCategory(category: "Advanced Web Api Settings")]
        [IRDescription("Configure if Http / Https should be used. Https is more secure and requires a valid SSL Certificate.")]
        [IRDisplayName(".Use HTTPS")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        public bool UseHttps { get; set; }

        [IRDisplayName(".Api Application Path")]
        [IRCategory(category: "Advanced Web Api Settings")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        [IRDescription("Proposed Api Service URL to disambiguate from other local web Api services of this server. Please enter a valid URL segment.")]
        public string ApplicationPath 
        {
            get {
                return _appPath;
            }
            set { 
                // Leading slashes are stripped, one is added back, trailing slashes are stripped,
                // and one is appended. For example, "api/v1" becomes "/api/v1/", "//x//" becomes
                // "/x/", and "" becomes "/". A null value throws when TrimStart is called.
                _appPath = ("/" + value.TrimStart(new[] { '/' })).TrimEnd(new[] { '/' }) + "/";
            } 
        }

        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        [IRDescription("Skip Https Certificate validation. This option is only used when HTTPS is enabled. Not recommended as this lowers the security of your system.")]
        [IRCategory(category: "Advanced Web Api Settings")]
        [IRDisplayName(".Skip SSL Certificate Check")]
        public bool SkipCertificateCheck { get; set; }


        /// <summary>
        /// Only PushNotificationSenderSettings can be hidden, and only while
        /// EnablePushNotificationSender is false. Every other name is visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            if (!EnablePushNotificationSender)
            {
                // nameof keeps this comparison aligned with the property's name if the property is
                // renamed. The comparison is case-sensitive.
                if (propertyName == nameof(PushNotificationSenderSettings))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The serial is the product key text up to its first hyphen, then a hyphen, then eight
        /// encoded characters of the Guid. For a key "ABC-123" it is "ABC-" followed by those eight
        /// characters.
        /// </summary>
        public static string GetSkySerial(string prodKeyStr, Guid id)
        {
            string str = id.ToByteArray().ToBase32String().Substring(0, 8);
            // Split always yields at least one element for a non-null string, so a key without a
            // hyphen is used whole. A null key throws.
            return prodKeyStr.Split(new[] {'-'}).FirstOrDefault() + "-" + str;
        }
    }
}
