using DevExpress.XtraEditors;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using IXLAVO.Integration.Util;
using System.ComponentModel.DataAnnotations;
using System.Xml;
using System.Xml.Serialization;
using System.ServiceModel;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using DelegateBinding;
using DescriptionAttribute = DelegateBinding.DescriptionAttribute;
using DisplayNameAttribute = DelegateBinding.DisplayNameAttribute;
using IXLAVO.Util.Translation;

namespace KeyWatcherPlugin
{
    #region ConnectionDetails Class
    public class KeyWatcherConnectionDetails : ServerConnectionDetailsBase, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Creates a new <see cref="KeyWatcherConnectionDetails"/> with its default values.
        /// </summary>
        public KeyWatcherConnectionDetails()
        {
            // Port matches the [DefaultValue(3005)] on the property below, so change both
            // together.
            SessionVersion = DeviceConstants.DEFAULT_SESSION_VERSION;
            Port = 3005;
            KeyWatcherSiteName = DeviceConstants.DEFAULT_SITE_NAME;
            // 512 KB is 524,288 bytes if the consumer multiplies by 1024.
            MaximumReceivedMessageSizeInKB = 512;
            // Custom field key names start as empty strings rather than null, so an unconfigured
            // field reads as "".
            CustomFieldIsKeyWatcherUser = string.Empty;
            CustomFieldKeyWatcherUserID = string.Empty;
            CustomFieldKeyWatcherUserPIN = string.Empty;
            CustomFieldKeyWatcherUserProfile = string.Empty;
            CustomFieldKeyWatcherTrueTouchAccessLevel = string.Empty;
            CustomFieldCardTemplateRanking = string.Empty;
        }

        #region Connection
        /// <summary>
        /// The Port that communication to the KeyWatcher Server will be performed on.
        /// </summary>
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [DefaultValue(3005)]
        [Description("The port to connect to.")]
        [DisplayName("Port")]
        public int Port { get; set; }

        /// <summary>
        /// The version number of the KeyWatcher session server
        /// (This can be found in KW Release Notes)
        /// </summary>
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [DefaultValue("20130801")]
        [Description("The Version number of the KeyWatcher session server (this can be found in KW Release Notes).")]
        [DisplayName("Session Version")]
        public string SessionVersion { get; set; }

        /// <summary>
        /// The username of the account used on the Key Watcher Server
        /// </summary>
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [Description("The username used to connect with the server KeyWatcher is installed on.")]
        [DisplayName("Server Username")]
        public string ServerUsername { get; set; }
        /// <summary>
        /// The server password.
        /// </summary>
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [Description("The password used to connect with the server KeyWatcher is installed on.")]
        [PasswordPropertyText(true)]
        [DisplayName("Server Password")]
        public string ServerPassword { get; set; }
        /// <summary>
        /// The username of an account that exists in the Key Watcher system 
        /// </summary>
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [Description("The username used to connect to the Key Watcher system.")]
        [DisplayName("TrueTouch Username")]
        public string Username { get; set; }
        private string _appEncryptedTrueTouchPassword;
        /// <summary>
        /// The password of the account.
        /// </summary>
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [Description("The password used to connect to the Key Watcher system.")]
        [PasswordPropertyText(true)]
        [DisplayName("TrueTouch Password")]
        public string TrueTouchPassword
        {
            // The getter and setter pass the value through the backing field unchanged; nothing is
            // transformed here.
            get { return (_appEncryptedTrueTouchPassword); }
            set { _appEncryptedTrueTouchPassword = value; }
        }

        /// <summary>
        /// The maximum size of a message from the server.
        /// </summary>
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [Description("The maximum size of messages in kilobytes received from KeyWatcher when syncing Users and refreshing this device. (This does not need to be adjusted unless exceptions are occuring involving 'maximum message size quota')")]
        [DisplayName("Maximum Received Message Size (in KB)")]
        public uint MaximumReceivedMessageSizeInKB { get; set; }
        /// <summary>
        /// The name of the Site in KeyWatcher monitored by this plugin
        /// </summary>
        [IRCategory("Connection")]
        [Display(GroupName = "Connection/")]
        [Description("The name of the Site that this plugin will monitor.")]
        [DisplayName("Site Name")]
        public string KeyWatcherSiteName { get; set; }
        #endregion

        #region User Syncing
        /// <summary>
        /// Whether to send user data to the KeyWatcher Server
        /// </summary>
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("If set, users will be synced from Integriti to the KeyWatcher system.")]
        [DisplayName("Sync Users")]
        public bool SyncUsers { get; set; }
        /// <summary>
        /// Whether to send user card data to the KeyWatcher Server
        /// </summary>
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("If set, a user's first active card will be synced to the KeyWatcher System for that user to utilise.")]
        [DisplayName("Sync User Card Data")]
        public bool SyncUserCardData { get; set; }
        /// <summary>
        /// Whether to use a User's Qualify PIN as their KeyWatcher PIN
        /// </summary>
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("If set, a User's Qualify PIN should be used as their KeyWatcher PIN.")]
        [DisplayName("Use Qualify PIN As KeyWatcher User PIN")]
        public bool UseQualifyPINAsKeyWatcherPIN { get; set; }
        /// <summary>
        /// The definition of custom field on the User that determines whether they are a valid KeyWatcher User or not
        /// </summary>
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("The name of the custom checkbox field that determines which users to sync with the KeyWatcher system.\nNOTE: This custom field should be shared between any instances of KeyWatcher Integrations")]
        [DisplayName("IsKeyWatcherUser Custom Field Key Name")]
        public string CustomFieldIsKeyWatcherUser { get; set; }
        /// <summary>
        /// The definition of the custom field used to store the ID of the User connected to KeyWatcher.
        /// </summary>
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("The name of the custom field that contains the ID for KeyWatcher Users.\nNOTE: This custom field should be shared between any instances of KeyWatcher Integrations")]
        [DisplayName("KeyWatcherID Custom Field Key Name")]
        public string CustomFieldKeyWatcherUserID { get; set; }
        /// <summary>
        /// The definition of the custom field used to store the PIN of the User connected to KeyWatcher.
        /// </summary>
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("The name of the custom field that contains the PIN for KeyWatcher Users.")]
        [DisplayName("KeyWatcherPIN Custom Field Key Name")]
        public string CustomFieldKeyWatcherUserPIN { get; set; }
        /// <summary>
        /// The definition of the custom field used to determine the KeyWatcher User's Profile
        /// </summary>
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("The name of the custom field that determines which User Profile the user belongs to.")]
        [DisplayName("KeyWatcherUserProfile Custom Field Key Name")]
        public string CustomFieldKeyWatcherUserProfile { get; set; }
        /// <summary>
        /// The definition of the custom field used to determine the User's Access Level in the KW system
        /// </summary>
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("The name of the custom field that determines the level of access this User has in True Touch (server software).")]
        [DisplayName("KeyWatcherTrueTouchAccessLevel Custom Field Key Name")]
        public string CustomFieldKeyWatcherTrueTouchAccessLevel { get; set; }
        /// <summary>
        /// The definition of the custom field used to rank Card Templates that should be sent over KeyWatcher
        /// </summary>
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("The name of the custom field that ranks preferred Card Templates for syncing with KeyWatcher Users (lower number = higher rank, empty fields will be treated as lowest ranking).")]
        [DisplayName("KeyWatcherCardTemplateRanking Custom Field Key Name")]
        public string CustomFieldCardTemplateRanking { get; set; }
        /// <summary>
        /// The CardFormat object itself is not serialized. Only CustomCardFormatID and
        /// CustomCardFormatName persist, and the object is rebuilt from them on each read.
        /// </summary>
        [XmlIgnore]
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("Select the Card Format used to translate Card Data for use in Keywatcher (only needs to be configured when using Custom Formats in Keywatcher)")]
        [DisplayName("Custom Card Format")]
        public CardFormat CustomCardFormat
        {
            get
            {
                // An ID of 0 or below means no format is selected; the setter writes 0 when given
                // null.
                if (CustomCardFormatID > 0)
                {
                    // Every read creates a new CardFormat and loads it from the database. Repeated
                    // reads each cost a lookup and never return the same instance.
                    var vNewCardFormat = new CardFormat();
                    vNewCardFormat.RetrieveFromDBbyID(CustomCardFormatID);
                    // The stored name overwrites whatever name the database load produced, so the
                    // persisted name is what callers see.
                    vNewCardFormat.Name = CustomCardFormatName;
                    return vNewCardFormat;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Null clears both the ID and the name, so the getter returns null afterwards.
                if (value == null)
                {
                    CustomCardFormatID = 0;
                    CustomCardFormatName = "";
                }
                else
                {
                    CustomCardFormatID = value.ID;
                    CustomCardFormatName = value.Name;
                }
            }
        }
        /// <summary>
        /// Hidden from the property grid. IsPropertyVisible also reports it as not visible.
        /// </summary>
        [Browsable(false)]
        public long CustomCardFormatID
        {
            get; set;
        }
        /// <summary>
        /// Read-only in the UI; it only changes through the CustomCardFormat setter.
        /// </summary>
        [IRCategory("User Syncing")]
        [Display(GroupName = "User Syncing/")]
        [Description("Select the name of the Card Format used to translate Card Data for use in KeyWatcher (only needs to be configured when using Custom Formats in Keywatcher)")]
        [DisplayName("Translating Card Format Name")]
        [Visibility(VisLevel.ReadOnlyFromUser)]
        public string CustomCardFormatName
        {
            get;
            set;
        }
        #endregion
        #region Event Monitoring
        /// <summary>
        /// Whether to monitor KeyWatcher Events in Integriti Review
        /// </summary>
        [IRCategory("Event Monitoring")]
        [Display(GroupName = "Event Monitoring/")]
        [Description("If set, events from the KeyWatcher system will appear in Integriti Review.")]
        [DisplayName("Monitor Events")]
        public bool MonitorEvents { get; set; }
        /// <summary>
        /// Which Event Categories within KeyWatcher are monitored in Integriti
        /// </summary>
        [IRCategory("Event Monitoring")]
        [Display(GroupName = "Event Monitoring/")]
        [Description("Select which Event Categories within KeyWatcher are monitored.")]
        [DisplayName("Event Categories")]
        [EnumList(typeof(EventCategories))]
        public string ValidEvents { get; set; }
        #endregion

        /// <summary>
        /// Determines whether a given property should be visible in the configuration for this device
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public bool IsPropertyVisible(string propertyName)
        {
            // Only CustomCardFormatName and CustomCardFormatID are hidden; every other property
            // name, including unknown ones, is visible. A null propertyName throws here.
            if (propertyName.Equals(nameof(CustomCardFormatName)) || propertyName.Equals(nameof(CustomCardFormatID)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether the settings name a server, port and KeyWatcher login this host can connect with.
        /// </summary>
        public bool ValidForHost()
        {
            return !string.IsNullOrWhiteSpace(Address) && Port > 0 && !string.IsNullOrWhiteSpace(Username);
        }

        /// <summary>
        /// Determines whether an object equals another object of the same type.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Null or any other type is never equal.
            if ((obj == null) || !(obj is KeyWatcherConnectionDetails))
            {
                return false;
            }
            KeyWatcherConnectionDetails other = (KeyWatcherConnectionDetails)obj;
            // This calls the overloaded == below, so equality means the same Username and Port,
            // not the same reference.
            return this == other;
        }

        /// <summary>
        /// Returns the hash code of this object
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
#pragma warning disable RECS0025 // Non-readonly field referenced in 'GetHashCode()'
            // The hash uses only Username and Port, the same fields == compares, so equal objects
            // hash alike. Example: a Username hash of 10 and Port 3005 give (91 + 10) * 7 + 3005 =
            // 3712. Large hashes wrap silently, because arithmetic is unchecked by default.
            return ((((13 * 7) + (Username?.GetHashCode() ?? 0)) * 7) + Port.GetHashCode());
#pragma warning restore RECS0025 // Non-readonly field referenced in 'GetHashCode()'
        }

        /// <summary>
        /// Overloaded operator for an equals
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator ==(KeyWatcherConnectionDetails a, KeyWatcherConnectionDetails b)
        {
            // Only Username (an ordinal, case-sensitive string comparison) and Port are compared.
            // Details that differ only in passwords, site name or sync options count as equal.
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            if (a.Username == b.Username)
            {
                return (a.Port == b.Port);
            }
            return false;
        }
        /// <summary>
        /// Overloaded operator for not equals
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator !=(KeyWatcherConnectionDetails a, KeyWatcherConnectionDetails b)
        {
            // This must stay the exact negation of ==.
            if (ReferenceEquals(a, b)) return false;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return true;
            if (a.Username == b.Username)
            {
                return (a.Port != b.Port);
            }
            return true;
        }
    }
    #endregion
    #region State Class
    /// <summary>
    /// This class is used as the underlying data storage of the KW system.
    /// </summary>
    public class KeyWatcherStateData
    {
        /// <summary>
        /// Creates a new <see cref="KeyWatcherStateData"/>.
        /// </summary>
        public KeyWatcherStateData()
        {
            // A fresh state starts at row version 0 with an empty user map.
            LastRowVersion = 0;
            // Keyed by the Integriti user ID (long); each entry holds that user's KeyWatcher ID,
            // name and TouchID.
            IntegritiToKeyWatcherUserMap = new XmlDictionary<long, SiteUserDetails>();
        }
        /// <summary>
        /// The latest row version fetched from the User table
        /// </summary>
        public long LastRowVersion
        {
            get;
            set;
        }
        /// <summary>
        /// This is a map from Integriti UserIDs to SiteUserDetails objects that track the users
        /// that exist in KeyWatcher
        /// </summary>
        public XmlDictionary<long, SiteUserDetails> IntegritiToKeyWatcherUserMap
        {
            get;
            set;
        }
    }
    #endregion
    #region Data Structures
    /// <summary>
    /// This is a class that stores Key/UserProfile/Site Data to allow for quick lookups during general usage of this plugin.
    /// </summary>
    public class KeyWatcherSystemData
    {
        /// <summary>
        /// Creates a new <see cref="KeyWatcherSystemData"/>
        /// </summary>
        public KeyWatcherSystemData()
        {
            // All four members are created here, so a new instance never has a null map or null
            // connection details.
            DeviceData = new KeyWatcherConnectionDetails();
            SiteNameToIDMap = new XmlDictionary<string, SiteDetails>();
            SiteKeyMap = new XmlDictionary<int, List<KeyDetails>>();
            UserProfileMap = new XmlDictionary<int, List<ProfileDetails>>();
        }

        /// <summary>
        /// Property for accessing the device connection details of this plugin
        /// </summary>
        public KeyWatcherConnectionDetails DeviceData { get; set; }
        /// <summary>
        /// Property for accessing a table that stores the mappings from site name to its site data
        /// </summary>
        public XmlDictionary<string, SiteDetails> SiteNameToIDMap { get; set; }
        /// <summary>
        /// Property for accessing a table that stores a site's keys to its site data
        /// </summary>
        public XmlDictionary<int, List<KeyDetails>> SiteKeyMap { get; set; }
        /// <summary>
        /// Property for accessing a table that stores a site's profiles to its site data
        /// </summary>
        public XmlDictionary<int, List<ProfileDetails>> UserProfileMap { get; set; }
    }
    /// <summary>
    /// This is a class that stores the ObjectDetails about an object in KeyWatcher
    /// </summary>
    public class KWObjectDetails
    {
        /// <summary>
        /// Creates a new <see cref="KWObjectDetails"/>
        /// </summary>
        public KWObjectDetails()
        {
            // An ID of -1 marks an object with no KeyWatcher ID assigned yet.
            Name = "";
            ID = -1;
        }
        /// <summary>
        /// Creates a new <see cref="KWObjectDetails"/>
        /// </summary>
        public KWObjectDetails(string name, int id)
        {
            // The name and ID are stored as given; no null or range check is made.
            Name = name;
            ID = id;
        }
        /// <summary>
        /// Property for accessing the name of the KW object
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Property for accessing the ID of the KW object
        /// </summary>
        public int ID { get; set; }
    }

    /// <summary>
    /// This is a class that stores details about a KeyWatcher Key
    /// </summary>
    public class KeyDetails : KWObjectDetails
    {
        /// <summary>
        /// Creates a new <see cref="KeyDetails"/>
        /// </summary>
        public KeyDetails(string name, int id) : base(name, id) { }
        /// <summary>
        /// Creates a new <see cref="KeyDetails"/>
        /// </summary>
        public KeyDetails() { }
    }

    /// <summary>
    /// This is a class that stores details about a KeyWatcher Site
    /// </summary>
    public class SiteDetails : KWObjectDetails
    {
        /// <summary>
        /// Creates a new <see cref="SiteDetails"/>
        /// </summary>
        public SiteDetails(string name, int id) : base(name, id) { }
        /// <summary>
        /// Creates a new <see cref="SiteDetails"/>
        /// </summary>
        public SiteDetails() { }
    }

    /// <summary>
    /// This is a class that stores details about a KeyWatcher UserProfile
    /// </summary>
    public class ProfileDetails : KWObjectDetails
    {
        /// <summary>
        /// Creates a new <see cref="ProfileDetails"/>
        /// </summary>
        public ProfileDetails(string name, int id) : base(name, id) { }
        /// <summary>
        /// Creates a new <see cref="ProfileDetails"/>
        /// </summary>
        public ProfileDetails() { }
    }
    /// <summary>
    /// This is a class that stores details about a KW User in a specific Site (User)
    /// </summary>
    public class SiteUserDetails : KWObjectDetails
    {
        /// <summary>
        /// Creates a new <see cref="SiteUserDetails"/>
        /// </summary>
        public SiteUserDetails()
        {
            // A TouchID of -1 means no TouchID is known. The base constructor has already set ID
            // to -1 and Name to "".
            TouchID = -1;
        }
        /// <summary>
        /// Creates a new <see cref="SiteUserDetails"/>
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="userName"></param>
        /// <param name="touchID"></param>
        public SiteUserDetails(int userID, string userName, int touchID) : base(userName, userID)
        {
            // The base constructor takes (name, id), the reverse of this constructor's parameter
            // order.
            TouchID = touchID;
        }
        /// <summary>
        /// Property for accessing this user's TouchID
        /// </summary>
        public int TouchID { get; set; }
    }
    /// <summary>
    /// This is a class that stores details about a KW User (as a whole rather than within a site).
    /// </summary>
    public class SystemUserDetails : KWObjectDetails
    {
        /// <summary>
        /// Creates a new <see cref="SystemUserDetails"/>
        /// </summary>
        public SystemUserDetails()
        {
            // SiteIDs starts as an empty set. Adding a site ID that is already present has no
            // effect.
            m_SiteIDs = new HashSet<int>();
            TouchID = -1;
            // The per-user row version starts at -1, one below the 0 that a fresh
            // KeyWatcherStateData starts at.
            LatestRowVersion = -1;
        }
        /// <summary>
        /// Creates a new <see cref="SystemUserDetails"/>
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="userName"></param>
        /// <param name="touchID"></param>
        public SystemUserDetails(int userID, string userName, int touchID) : base(userName, userID)
        {
            //this call should refresh the siteIDs as well.
            m_SiteIDs = new HashSet<int>();
            // The site set starts empty here too; sites must be added separately.
            TouchID = touchID;
            LatestRowVersion = -1;
        }
        /// <summary>
        /// Property for accessing a list of sites that this user exists in.
        /// </summary>
        public HashSet<int> SiteIDs
        {
            get
            {
                return m_SiteIDs;
            }
            set
            {
                // The given set is stored by reference, and null is accepted.
                m_SiteIDs = value;
            }
        }
        /// <summary>
        /// Property for accessing this user's TouchID
        /// </summary>
        public int TouchID
        {
            get
            {
                return m_TouchID;
            }
            set
            {
                m_TouchID = value;
            }
        }
        /// <summary>
        /// The latest row version for this item
        /// </summary>
        public Int64 LatestRowVersion
        {
            get
            {
                return m_LatestRowVersion;
            }
            set
            {
                m_LatestRowVersion = value;
            }
        }
        HashSet<int> m_SiteIDs;
        int m_TouchID;
        Int64 m_LatestRowVersion;

    }
    #endregion
}
