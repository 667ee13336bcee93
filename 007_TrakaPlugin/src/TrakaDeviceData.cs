/*
 * Holds the settings for a connection to a Traka system: host and ports, HTTPS and certificate
 * checks, request timeout, user synchronisation choices and event listening. Each setting is a
 * property whose attributes give its category, group, display name and description, and some
 * settings are marked for admin visibility only. The request timeout is stored as ticks in
 * RequestTimeoutTicks and exposed as a TimeSpan through RequestTimeout, so only the tick count
 * reaches XML serialization. IsPropertyVisible hides settings that don't apply to the current
 * choices by reading CardIDContents, ListenForEvents, UseHttps and CertificateValidationMode.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace TrakaPlugin
{
    public class TrakaDeviceData : ServerConnectionDetailsBase, IDynamicPropertyVisibility, IHttpConnectionOptions
    {
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Traka User Sync Port")]
        [IRDescription("The port to connect to")]
        public int Port { get; set; } = 10700;

        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [IRDescription("The port on which the plugin will listen for events from Traka")]
        [IRDisplayName("Events Listener Port")]
        public int EventListenerPort { get; set; } = 10699;

        /// <summary>
        /// Backing store for RequestTimeout, with no display attributes of its own; the default of
        /// one minute is 600,000,000 ticks of 100 nanoseconds each.
        /// </summary>
        public long RequestTimeoutTicks { get; set; } = TimeSpan.FromMinutes(1).Ticks;

        /// <summary>
        /// Chooses which of TrakaUser's Detail1 to Detail10 fields carries the email address,
        /// defaulting to Detail6; nothing in this class stops email and telephone from naming the
        /// same field.
        /// </summary>
        [Visibility(VisLevel.Admin)]
        [Required]
        [Display(GroupName = "User Sync/")]
        [IRCategory("User Sync")]
        [IRDisplayName("Traka User:Detail field for email")]
        public TrakaUserDetails UserDetailsForEmail { get; set; } = TrakaUserDetails.Detail6;

        /// <summary>
        /// Chooses the TrakaUser Detail field for the telephone number, defaulting to Detail5.
        /// </summary>
        [Visibility(VisLevel.Admin)]
        [Display(GroupName = "User Sync/")]
        [IRDisplayName("Traka User:Detail field for telephone")]
        [Required]
        [IRCategory("User Sync")]
        public TrakaUserDetails UserDetailsForTelephone { get; set; } = TrakaUserDetails.Detail5;

        /// <summary>
        /// Shown only while ListenForEvents is true, as decided in IsPropertyVisible.
        /// </summary>
        [IRCategory("Event Manager")]
        [IRDescription("The number of seconds between pings to keep the Traka Module alive")]
        [Display(GroupName = "Event Manager/")]
        [IRDisplayName("Module Ping Interval In Seconds")]
        public int ModulePingIntervalInSeconds { get; set; } = 15;

        /// <summary>
        /// Members match the names of TrakaUser's ten Detail properties; as a plain enum their
        /// underlying values run from 0 to 9, so Detail1 is 0 and Detail10 is 9.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum TrakaUserDetails
        {
            [IRDescription("Detail1")]
            Detail1,
            [IRDescription("Detail2")]
            Detail2,
            [IRDescription("Detail3")]
            Detail3,
            [IRDescription("Detail4")]
            Detail4,
            [IRDescription("Detail5")]
            Detail5,
            [IRDescription("Detail6")]
            Detail6,
            [IRDescription("Detail7")]
            Detail7,
            [IRDescription("Detail8")]
            Detail8,
            [IRDescription("Detail9")]
            Detail9,
            [IRDescription("Detail10")]
            Detail10
        }

        [IRCategory("Connection")]
        [IRDisplayName("Traka Hostname")]
        [IRDescription("The Hostname of the machine hosting the Traka Integration Engine")]
        [Display(GroupName = "Connection/")]
        public string TrakaHostname { get; set; }

        /// <summary>
        /// Supplies the base class's Address from TrakaHostname, so an unset hostname gives a null
        /// Address.
        /// </summary>
        public override string Address => TrakaHostname;

        public TrakaConnectionType ConnectionType { get; set; }

        public string Prefix => "";

        [Display(GroupName = "Connection/")]
        [IRDescription("If set, the Integration will use HTTPS when connecting to Traka.")]
        [IRDisplayName("Use HTTPS")]
        [IRCategory("Connection")]
        public bool UseHttps { get; set; }

        [IRDescription("Select the validation mode to use when connecting to Traka with a certificate.")]
        [IRDisplayName("Certificate Validation Mode")]
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        public HttpRequestManager.CertificateValidationMode CertificateValidationMode { get; set; }

        /// <summary>
        /// Shown only when UseHttps is on and CertificateValidationMode is SpecifiedThumbprint.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [IRDescription("Enter the thumbprint of the certificate used by the Traka HTTPS connection when its validation mode is \'Specified Thumbprint\'.")]
        [IRDisplayName("Certificate Thumbprint")]
        [IRCategory("Connection")]
        public string CertificateThumbprint { get; set; }

        /// <summary>
        /// XmlIgnore keeps this TimeSpan view out of XML, and both accessors go straight through
        /// RequestTimeoutTicks; for example, setting 30 seconds stores 300,000,000 ticks.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [System.Xml.Serialization.XmlIgnore]
        [IRDescription("The time before the request will timeout from the Integration side.")]
        [IRDisplayName("Request Timeout")]
        [IRCategory("Connection")]
        public TimeSpan RequestTimeout
        {
            get => TimeSpan.FromTicks(this.RequestTimeoutTicks);
            set => this.RequestTimeoutTicks = value.Ticks;
        }

        [IRDescription("If enabled, Users from Integriti will be synchronised to Traka.")]
        [Display(GroupName = "User Sync/")]
        [IRDisplayName("Sync Users")]
        [IRCategory("User Sync")]
        public bool SyncUsers { get; set; }

        [IRDescription("If enabled, Users from Integriti will have their Security PIN synchronised to Traka. This can be overridden on a per Users basis by using the \'Traka PIN Options\' User custom field.")]
        [Display(GroupName = "User Sync")]
        [IRCategory("User Sync")]
        [IRDisplayName("Sync User PIN")]
        public bool SyncUserPin { get; set; }

        [IRDescription("Choose the source of data to populate a Traka User\'s Card ID field")]
        [Display(GroupName = "User Sync/")]
        [IRDisplayName("Card ID Contents")]
        [IRCategory("User Sync")]
        public TrakaCardIDContent CardIDContents { get; set; }

        /// <summary>
        /// Shown only when CardIDContents is SpecifiedCardFormat.
        /// </summary>
        [IRDisplayName("Custom Card Format")]
        [IRCategory("User Sync")]
        [IRDescription("The Card Format that will be used to convert a User\'s Card Data for Traka")]
        [Display(GroupName = "User Sync/")]
        public SerializedEntityRef<CardFormat> CustomCardFormat { get; set; }

        /// <summary>
        /// Holds the key name of a User custom field; the attribute describes an email-address
        /// field with a default category and name.
        /// </summary>
        [Visibility(VisLevel.Admin)]
        [IRCategory("User Sync")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.EmailAddress, DefaultCategory = "Traka Locker/Keylocker System Integration", DefaultName = "Email Address", EntityType = typeof(User))]
        [Display(GroupName = "User Sync/")]
        [IRDescription("Select the Email Address Custom Field to use when synchronising users to Traka.")]
        [IRDisplayName("Email Custom Field")]
        public string EmailCustomFieldKeyName { get; set; }

        [IRCategory("User Sync")]
        [IRDisplayName("TelephoneNo Custom Field")]
        [Visibility(VisLevel.Admin)]
        [IRDescription("Select the TelephoneNo Custom Field to use when synchronising users to Traka.")]
        [Display(GroupName = "User Sync/")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.Text, DefaultCategory = "Traka Locker/Keylocker System Integration", DefaultName = "Telephone number", EntityType = typeof(User))]
        public string TelephoneNoCustomFieldKeyName { get; set; }

        [IRCategory("Event Manager")]
        [IRDescription("If enabled, a Traka Module will be setup to send Events to this Integration.")]
        [Display(GroupName = "Event Manager/")]
        [IRDisplayName("Listen For Events")]
        public bool ListenForEvents { get; set; }

        /// <summary>
        /// Returns whether the named property should be shown, comparing names with ordinal,
        /// case-sensitive equality. A null name throws NullReferenceException because Equals is
        /// called on it, and any name not matched below falls through to true.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            // EventListenerPort is hidden in every case, though its value is still kept.
            if (propertyName.Equals(nameof(EventListenerPort)))
            {
                return false;
            }
            if (propertyName.Equals(nameof(CustomCardFormat)))
            {
                // When CardIDContents is SpecifiedCardFormat this block doesn't return, the later
                // checks don't match this name, and the result is true.
                if (this.CardIDContents != TrakaCardIDContent.SpecifiedCardFormat)
                {
                    return false;
                }
            }
            if (propertyName.Equals(nameof(ModulePingIntervalInSeconds)))
            {
                // The ping interval's visibility follows ListenForEvents directly.
                return this.ListenForEvents;
            }
            if (propertyName.Equals(nameof(CertificateThumbprint)))
            {
                // The thumbprint applies only to HTTPS in SpecifiedThumbprint mode; for example,
                // UseHttps true with any other mode returns false, and UseHttps false always
                // returns false.
                if (this.UseHttps)
                {
                    return this.CertificateValidationMode == HttpRequestManager.CertificateValidationMode.SpecifiedThumbprint;
                }
                return false;
            }
            return true;
        }
    }
}
