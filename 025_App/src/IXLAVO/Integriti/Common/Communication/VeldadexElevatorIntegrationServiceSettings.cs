using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Linq;
using System.Xml.Serialization;


namespace IXLAVO.Integriti.Common.Communication
{
    public partial class VeldadexElevatorIntegrationServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
    {
        public VeldadexElevatorIntegrationServiceSettings()
        {
        }

        private static readonly Guid ENCRYPTION_KEY = new Guid(Strings.VELDADEX_CS_ENCRYPTION_KEY);

        #region basic config
        [IRCategory("Basic Configuration")]
        [IRDisplayName("VELDADEX ACI API URL")]
        [IRDescription("Enter the URL of the VELDADEX Access Control Integration API")]
        public string ACIapi_BaseURL { get; set; }
        [IRCategory("Basic Configuration")]
        [IRDisplayName("VELDADEX ACI API Username")]
        [IRDescription("Username for the VELDADEX Access Control Integration API")]
        public string ACIapi_Username { get; set; }
        [IRCategory("Basic Configuration")]
        [IRDisplayName("ACI API Password")]
        [XmlIgnore]
        [System.ComponentModel.PasswordPropertyText(true)]
        [IRDescription("Password for the VELDADEX Access Control Integration API")]
        public string ACIapi_Password
        {
            get
            {
                if (!string.IsNullOrEmpty(_aciApi_Password))
                {
                    if (!new EasyCrypto(ENCRYPTION_KEY).TryDecrypt(_aciApi_Password, out string result))
                        return "";
                    return result;
                }
                return "";
            }
            set
            {
                _aciApi_Password = new EasyCrypto(ENCRYPTION_KEY).Encrypt(value);
            }
        }
        public string _aciApi_Password { get; set; }
        [IRCategory("Basic Configuration")]
        [IRDisplayName("Disable SSL Certificate Validation")]
        [IRDescription("Turn off SSL certificate validation. *CAUTION!* Disabling this will leave your system at risk.")]
        public bool ACIapi_DisableSSLCertificateValidation { get; set; } = false;
        [IRCategory("Basic Configuration")]
        [IRDisplayName("Exos Push API URL")]
        public string PushApi_BaseURL { get; set; }
        [IRCategory("Basic Configuration")]
        [IRDisplayName("Exos Push API Username")]
        public string PushApi_Username { get; set; }
        [IRCategory("Basic Configuration")]
        [IRDisplayName("Exos Push API Password")]

        [XmlIgnore]
        [System.ComponentModel.PasswordPropertyText(true)]
        public string PushApi_Password
        {
            get
            {
                if (!string.IsNullOrEmpty(_pushApi_Password))
                {
                    if (!new EasyCrypto(ENCRYPTION_KEY).TryDecrypt(_pushApi_Password, out string result))
                        return "";
                    return result;
                }
                return "";
            }
            set
            {
                _pushApi_Password = new EasyCrypto(ENCRYPTION_KEY).Encrypt(value);
            }
        }

        public string _pushApi_Password { get; set; }
        #endregion 


        #region user sync
        [IRCategory("User Sync Configuration")]
        [IRDisplayName("Enable User Sync")]
        public bool UserSync_Enabled { get; set; } = false;
        [IRCategory("User Sync Configuration")]
        [IRDisplayName("Persist Login Token")]
        [IRDescription("Persist the authentication token to the database. Only enable this option if you have a limited number of concurrent VELDADEX connections.")]
        public bool UserSync_PersistLoginToken { get; set; } = false;


        [IRCategory("User Sync Configuration")]
        [IRDisplayName("Card Codec")]
        [XmlIgnore]
        [IRDescription("Customize the card data representation for VELDADEX readers. This card codec will be used if no extra Veldadex card format is specified in the card format custom field.")]
        public CustomEnhancement UserSync_CardCodec
        {
            get => _cardCoded;
            set
            {
                _cardCoded = value;
                CardCodecSerialized = _cardCoded == null ? null : new TypedIdentifier(_cardCoded.GetType(), _cardCoded.GetIdentity());
            }
        }
        private CustomEnhancement _cardCoded = null;
        public TypedIdentifier CardCodecSerialized { get; set; }


        [IRCategory("User Sync Configuration")]
        [IRDisplayName("VELDADEX Person Disambiguator")]
        [IRDescription("This will appear in the tenant free fields of the VELDADEX Person for disambiguation.")]
        public string UserSync_VeldadexPersonDisambiguator { get; set; } = Strings.VELDADEX_USER_ME_ALIAS;


        [IRCategory("User Sync Configuration")]
        [IRDisplayName("Sync User Phone Number")]
        [IRDescription("Set to true to enable synchronising Person phone number to the VELDADEX system. If enabled, select or create a Person phone number custom field below.")]
        public bool UserSync_SyncPhoneNumber { get; set; } = true;


        [IRCategory("User Sync Configuration")]
        [IRDisplayName("Sync User Email")]
        [IRDescription("Set to true to enable synchronising Person email address to the VELDADEX system. If enabled, select or create a Person email address custom field below.")]
        public bool UserSync_SyncPersonEmail { get; set; } = true;

        #endregion

        #region review logger

        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("Enable Review Logger")]
        public bool ReviewLogger_Enabled { get; set; } = false;

        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("Enable Detailed Events")]
        [IRDescription("The Review Logger will poll VELDADEX for detailed access events.")]
        public bool ReviewLogger_Pulling_Enabled { get; set; } = true;
        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("  Poll Rate (Sec)")]
        [IRDescription("The Review Logger will actively poll VELDADEX if no push notification is received after a certain amount of time. Configure the polling period in unit of seconds here. The polling period cannot be less than 1 second")]
        public int ReviewLogger_Pulling_PollingPeriodSec { get; set; } = 300;


        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("  Batch Size")]
        [IRDescription("When multiple of access events are pulled out from VELDADEX, the Review Logger will process them in batches. The batch size must be between 1 to 1000.")]
        public int ReviewLogger_Pulling_ProcessingBatchSize { get; set; } = 200;

        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("  Override Default EventType Mapping")]
        [IRDescription("Use customized EventType mappings for access denied, access granted and elevator destination request events. This will effect the transition of generated reviews.")]
        public bool ReviewLogger_Pulling_OverrideDefaultEventMapping { get; set; } = false;


        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("    Allocation Success EventTypes")]
        [IRDescription("Enter the Key Name of EventTypeInfo for successful elevator car allocation event.")]
        public string ReviewLogger_Pulling_Override_SuccessAllocationEventTypeKeys { get; set; } = Default_ReviewLogger_Pulling_Override_SuccessAllocationEventTypeKeys;
        public static readonly string Default_ReviewLogger_Pulling_Override_SuccessAllocationEventTypeKeys = CSVEncoding.EncodeCSVDispalyString([Strings.VELDADEX_EVENT_KEY_ELEVATOR_DESTINATION_REQUEST_AUTHORIZED]);

        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("    Allocation Failure EventTypes")]
        [IRDescription("Enter the Key Name of EventTypeInfo for requested floor event. ('KopsDestinationMessageReceived' event type)")]
        public string ReviewLogger_Pulling_Override_FailedAllocationEventTypeKeys { get; set; } = Default_ReviewLogger_Pulling_Override_FailedAllocationEventTypeKeys;
        public static readonly string Default_ReviewLogger_Pulling_Override_FailedAllocationEventTypeKeys = CSVEncoding.EncodeCSVDispalyString([Strings.VELDADEX_EVENT_KEY_ELEVATOR_DESTINATION_REQUEST_DENIED, Strings.VELDADEX_EVENT_KEY_ELEVATOR_COP_KEYPAD_DENIED, Strings.VELDADEX_EVENT_KEY_ELEVATOR_STATION_KEYPAD_DENIED]);


        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("    Access Granted EventTypes")]
        [IRDescription("Enter the Key Names of EventTypeInfo for all access authorized events. Use commas(,) to sperate the values. ")]
        public string ReviewLogger_Pulling_Override_GrantedAccessEventTypeKeys { get; set; } = Default_ReviewLogger_Pulling_Override_GrantedAccessEventTypeKeys;
        public static readonly string Default_ReviewLogger_Pulling_Override_GrantedAccessEventTypeKeys = CSVEncoding.EncodeCSVDispalyString([Strings.VELDADEX_EVENT_KEY_ELEVATOR_STATION_CARD_READER_ACCESS_AUTHORIZED,
            Strings.VELDADEX_EVENT_KEY_ELEVATOR_STATION_KEYPAD_AUTHORIZED,
            Strings.VELDADEX_EVENT_KEY_ELEVATOR_STATION_QR_READER_AUTHORIZED,
            Strings.VELDADEX_EVENT_KEY_ELEVATOR_CAR_CARD_READER_AUTHORIZED,
            Strings.VELDADEX_EVENT_KEY_ELEVATOR_CAR_QR_READER_AUTHORIZED,
            Strings.VELDADEX_EVENT_KEY_ELEVATOR_BLE_AUTHORIZED,
            Strings.VELDADEX_EVENT_KEY_ELEVATOR_APP_AUTHORIZED,
            Strings.VELDADEX_EVENT_KEY_ELEVATOR_COP_AUTHORIZED,
            Strings.VELDADEX_EVENT_KEY_ELEVATOR_COP_CARD_READER_AUTHORIZED]);



        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("    Access Denied EventTypes")]
        [IRDescription("Enter the Key Name of EventTypeInfo for all access denied events. Use commas(,) to sperate the values. ")]
        public string ReviewLogger_Pulling_Override_DeniedAccessEventTypeKeys { get; set; } = Default_ReviewLogger_Pulling_Override_DeniedAccessEventTypeKeys;
        public static readonly string Default_ReviewLogger_Pulling_Override_DeniedAccessEventTypeKeys = CSVEncoding.EncodeCSVDispalyString([Strings.VELDADEX_EVENT_KEY_ELEVATOR_CAR_CARD_READER_DENIED,
            Strings.VELDADEX_EVENT_KEY_ELEVATOR_CAR_QR_READER_DENIED]);


        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("Log Access Events")]
        [IRDescription("the Review logger will log User Access events.")]
        public bool ReviewLogger_EnableAccessEvents { get; set; } = true;


        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("Log Badge Assignment")]
        [IRDescription("the Review logger will log badge assignment events. This information may be redundant if UserSync is enabled.")]
        public bool ReviewLogger_EnableBadgeAssignments { get; set; } = true;


        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("Log Entity Change Events")]
        [IRDescription("the Review logger will log Create, Update, Replace, and Delete action events. This information may be redundant if UserSync is enabled.")]
        public bool ReviewLogger_EnableCURDEvents { get; set; } = true;


        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("Log Non-IXLAVO User activities")]
        [IRDescription("VELDADEX Review logger will log all VELDADEX user activities even if they are not associated IXLAVO Users. ")]
        public bool ReviewLogger_EnableNonIRUserActivities { get; set; } = false;


        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("Log Plain Text Events")]
        [IRDescription("VELDADEX Review logger will unstructured data (string type) sent from VELDADEX server.")]
        public bool ReviewLogger_EnableStringMesssages { get; set; } = false;


        [IRCategory("Review Logger Configuration")]
        [IRDisplayName("Log Unsupported Events")]
        [IRDescription("Unsupported data will be logged as raw string in JSON.")]
        public bool ReviewLogger_EnableUnsupportedMessages { get; set; } = false;




        #endregion



        #region veldadex custom fields

        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("Is VELDADEX User")]
        [IRDescription("Custom field name for identifying if a user is a VELDADEX user. Select a user check box custom field or create a new one.")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.Boolean, EntityType = typeof(User), DefaultName = "Is VELDADEX User", DefaultCategory = "VELDADEX", DefaultDescription = "Is this a VELDADEX user?")]
        public string VeldadexCF_IsVeldadexUser { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Phone Number")]
        [IRDescription("Select a VELDADEX person phone number custom field or create a new one.")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "VELDADEX Phone Number", DefaultCategory = "VELDADEX", DefaultDescription = "Phone Number of the VELDADEX Person.")]
        public string VeldadexCF_PhoneNumber { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Email Address")]
        [IRDescription("Select a VELDADEX Person email address custom field or create a new one.")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "VELDADEX Email", DefaultCategory = "VELDADEX", DefaultDescription = "Email Address of the VELDADEX Person.")]
        public string VeldadexCF_Email { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Category ID")]
        [IRDescription("Custom field name for the VELDADEX Person category number. Select a user drop down box custom field or create a new one. The value of the customfield should look like '1 : Contoso Users'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextList, EntityType = typeof(User), DefaultName = "VELDADEX Person Category", DefaultCategory = "VELDADEX", DefaultDescription = "Category for VELDADEX Person. Select a value from dropdown.")]
        public string VeldadexCF_VeldadexUserCategoryId { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Call Type ID")]
        [IRDescription("Custom field name for the VELDADEX Person Call Type ID. Select a user drop down box custom field or create a new one. The value of the customfield should look like '0 : Normal'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextList, EntityType = typeof(User), DefaultName = "VELDADEX Call Type", DefaultCategory = "VELDADEX", DefaultDescription = "Call Type for VELDADEX Person. Select a value from dropdown.")]
        public string VeldadexCF_VeldadexUserCallTypeId { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Home Floor ID")]
        [IRDescription("Custom field name for the VELDADEX Person Home Floor number. Select a user drop down box custom field or create a new one. The value of the customfield should look like '1 : -2;Front;KCEGC_Group1'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextList, EntityType = typeof(User), DefaultName = "VELDADEX Home Floor", DefaultCategory = "VELDADEX", DefaultDescription = "Home Floor for VELDADEX Person. Select a value from dropdown.")]
        public string VeldadexCF_VeldadexUserHomeFloorId { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Home Floor")]
        [IRDescription("Custom field name for the VELDADEX Person Home Floor. Select a User Entity Link custom field or create a new one.")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.EntityLink, EntityType = typeof(User), DefaultName = "VELDADEX Person Home Floor", DefaultCategory = "VELDADEX", DefaultDescription = "Home Floor for VELDADEX Person. Select a Lift Floor.")]
        public string VeldadexCF_VeldadexUserHomeFloor { get; set; }

        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Floor Name")]
        [IRDescription("Custom field name for the VELDADEX Home Floor Name. Select a Lift Floor drop down box custom field or create a new one. The value of the customfield should look like 'G0;Front;KCEGC_Group1'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextList, EntityType = typeof(LiftFloor), DefaultName = "VELDADEX Floor Name", DefaultCategory = "VELDADEX", DefaultDescription = "Select a value from dropdown.")]
        public string VeldadexCF_VeldadexFloorName { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Profile")]
        [IRDescription("Custom field name for the VELDADEX Person Profile. Select a user drop down box custom field or create a new one. The value of the customfield should look like '[\"09EE668F-3D94-454F-81FD-58A8079E7FE7\"] : Master profile'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextEdit, EntityType = typeof(User), DefaultName = "VELDADEX Profile", DefaultCategory = "VELDADEX", DefaultDescription = "Profile for VELDADEX Person. Select a value from dropdown.")]
        public string VeldadexCF_VeldadexUserProfile { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Profile 2")]
        [IRDescription("Custom field name for the VELDADEX Person Profile 2. Select a different user drop down box custom field or create a new one. The value of the customfield should look like '[\"09EE668F-3D94-454F-81FD-58A8079E7FE7\"] : Master profile'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextEdit, EntityType = typeof(User), DefaultName = "VELDADEX Profile 2", DefaultCategory = "VELDADEX", DefaultDescription = "Extra Profile for VELDADEX Person. Select a value from dropdown.")]
        public string VeldadexCF_VeldadexUserProfile2 { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Profile 3")]
        [IRDescription("Custom field name for the VELDADEX Person Profile 3. Select a different user drop down box custom field or create a new one. The value of the customfield should look like '[\"09EE668F-3D94-454F-81FD-58A8079E7FE7\"] : Master profile'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextEdit, EntityType = typeof(User), DefaultName = "VELDADEX Profile 3", DefaultCategory = "VELDADEX", DefaultDescription = "Extra Profile for VELDADEX Person. Select a value from dropdown.")]
        public string VeldadexCF_VeldadexUserProfile3 { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Profile 4")]
        [IRDescription("Custom field name for the VELDADEX Person Profile 4. Select a different user drop down box custom field or create a new one. The value of the customfield should look like '[\"09EE668F-3D94-454F-81FD-58A8079E7FE7\"] : Master profile'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextEdit, EntityType = typeof(User), DefaultName = "VELDADEX Profile 4", DefaultCategory = "VELDADEX", DefaultDescription = "Extra Profile for VELDADEX Person. Select a value from dropdown.")]
        public string VeldadexCF_VeldadexUserProfile4 { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person Profile 5")]
        [IRDescription("Custom field name for the VELDADEX Person Profile 5. Select a different user drop down box custom field or create a new one. The value of the customfield should look like '[\"09EE668F-3D94-454F-81FD-58A8079E7FE7\"] : Master profile'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextEdit, EntityType = typeof(User), DefaultName = "VELDADEX Profile 5", DefaultCategory = "VELDADEX", DefaultDescription = "Extra Profile for VELDADEX Person. Select a value from dropdown.")]
        public string VeldadexCF_VeldadexUserProfile5 { get; set; }
        #endregion

        #region card specific



        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Media Definition ID")]
        [IRDescription("Custom field name for the VELDADEX Media Definiiton ID. Select a card template drop down box custom field or create a new one. The value of the customfield should look like '2 : Medium Wiegand'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextList, EntityType = typeof(CardFormat), DefaultName = "VELDADEX Media Definition", DefaultCategory = "VELDADEX", DefaultDescription = "Media Definition for VELDADEX Cards. Select a value from dropdown.")]
        public string VeldadexCF_VeldadexMediaDefinitionId { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Media Application ID")]
        [IRDescription("Custom field name for the VELDADEX Media Application ID. Select a card template drop down box custom field or create a new one. The value of the customfield should look like '[2] : Medium Wiegand'")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.ComboTextEdit, EntityType = typeof(CardFormat), DefaultName = "VELDADEX Media Application", DefaultCategory = "VELDADEX", DefaultDescription = "Media Application for VELDADEX Cards. Select a value from dropdown, or enter a list of VELDADEX Media Applicaiton IDs, in format like '[1,2]'. The values must be valid to the VELDADEX Media Definition field.")]
        public string VeldadexCF_VeldadexMediaApplicationIds { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Card Format")]
        [IRDescription("Custom field name for the VELDADEX Card Formatter. Select a Card Format text custom field or create a new one.")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(CardFormat), DefaultName = "VELDADEX Card Format", DefaultCategory = "VELDADEX", DefaultDescription = "Enter the VELDADEX Card Format ID, eg: CF99 ")]
        public string VeldadexCF_VeldadexCardFormatter { get; set; }


        [IRCategory("VELDADEX Custom Fields")]
        [IRDisplayName("VELDADEX Person ID")]
        [IRDescription("Custom field name for the VELDADEX Person ID. This field is self-populated. Select a user text custom field or create a new one.")]
        [CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "VELDADEX Person ID", DefaultCategory = "VELDADEX", DefaultDescription = "This field is self-populated. do not edit the value manually.")]
        public string VeldadexCF_VeldadexUserId { get; set; }

        #endregion


        #region compliiiicated settings


        /// <summary>
        /// UI presentation logic for the settings editor
        /// https://learn.microsoft.com/en-us/dotnet/desktop/visual-csharp/properties/attributes-that-affect-the-appearance-and-behavior-of-properties
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(ReviewLogger_Pulling_OverrideDefaultEventMapping):
                case nameof(ReviewLogger_Pulling_ProcessingBatchSize):
                case nameof(ReviewLogger_Pulling_PollingPeriodSec):
                    {
                        return ReviewLogger_Pulling_Enabled;
                    }
                case nameof(ReviewLogger_Pulling_Override_DeniedAccessEventTypeKeys):
                case nameof(ReviewLogger_Pulling_Override_FailedAllocationEventTypeKeys):
                case nameof(ReviewLogger_Pulling_Override_SuccessAllocationEventTypeKeys):
                case nameof(ReviewLogger_Pulling_Override_GrantedAccessEventTypeKeys):
                    {
                        if (ReviewLogger_Pulling_Enabled)
                        {
                            return ReviewLogger_Pulling_OverrideDefaultEventMapping;
                        }
                        return false;
                    }

                case nameof(VeldadexCF_VeldadexUserHomeFloor):
                    {
                        return string.IsNullOrWhiteSpace(VeldadexCF_VeldadexUserHomeFloorId);
                    }
                case nameof(VeldadexCF_VeldadexUserHomeFloorId):
                case nameof(VeldadexCF_VeldadexFloorName):
                    {
                        return string.IsNullOrWhiteSpace(VeldadexCF_VeldadexUserHomeFloor);
                    }

            }
            return true;
        }
        #endregion
    }




}
