/*
 * Holds one persisted visitor-management configuration record. It covers the visitor permission
 * source, default visit times, the automatic check-out door, card and location handling on
 * check-out, repeat-visitor matching, access activation and deactivation timing, visitor
 * retention, host contact and check-in UI options. Each TimeSpan setting is stored as a long tick
 * column and exposed through a wrapper property that has no Column attribute and converts in both
 * directions. Two string columns are exposed as lists: one holds comma-separated field names and
 * the other holds JSON. Preconstructor seeds the defaults, ValidateBeforeSave throws on the first
 * inconsistent combination, and IsPropertyVisible hides settings that the current choices make
 * irrelevant, so the save rules and the visible editors follow the same conditions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Contexts;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Design;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Mapped entity that implements IDynamicPropertyVisibility through IsPropertyVisible; its
    /// nested enums supply the choices for the editor, and EnumDescriptionTypeConverter shows their
    /// IRDescription texts.
    /// </summary>
    [EntityDisplayName("Visitor Management Configuration", "Visitor Management Configuration")]
    [Table()]
    public class VisitorManagementConfiguration : IntegritiObject, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Every newly constructed instance gets a fresh random Guid, so two new configurations
        /// never share a key even before either one is saved.
        /// </summary>
        public VisitorManagementConfiguration() : base()
        {
            // Unique ID
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// Key column for the record, assigned in the constructor rather than left at Guid.Empty.
        /// </summary>
        [PrimaryKey()]
        public System.Guid ID { get; set; }

        /// <summary>
        /// Decides where the primary permission group comes from. Fixed makes PermissionsGroup both
        /// visible and required on save, and None (together with a supplementary source of None)
        /// hides ClearPermissionsOnCheckoutOut. Preconstructor sets it to Fixed.
        /// </summary>
        [Column()]    
        [IRCategory("Permissions Options")]
        [IRDisplayName("Primary Permission Group Source")]
        [IRDescription("Select from where the a Visitor's Primary Permission Group is taken from.\r\nProviding a 'Permission Group Source' will determine where the Visitor gets their relevant access control on the site from.\r\nSelecting 'Fixed Permission' will use a predefined Permission Group.\r\nSelecting 'Host Permission' will acquire Permissions based on the Host of the Visitor.\r\nSelecting 'Host's Visitor Permission Group' will allow you to use a customised Permission Group that can be added to the Host User.\r\n Selecting 'None' will result in the Visitor having no Primary Permission Group attached.")]
        public VisitorPermissionType PermissionVisitor { get; set; }
        /// <summary>
        /// Only visible while PermissionVisitor is Fixed, and saving throws if it is null in that
        /// case; under the other sources the value is kept but is neither shown nor checked.
        /// </summary>
        [ManyToOne()]  
        [Visibility(VisLevel.Default_WithAutoExpand)]  
        [IRDisplayName("Primary Permissions Group")]
        [IRCategory("Permissions Options")]
        [IRDescription("Select the 'Permissions Group' that the Visitor will be required for gaining access to relevant areas for the visit.\r\nA 'Permission Group' will contain relevant access control to the site that the visitors will need to gain access to.")]
        public PermissionGroup PermissionsGroup { get; set; }

        /// <summary>
        /// Preconstructor sets this to None. Only when it is None and PermissionVisitor is also
        /// None does the clear-on-check-out option disappear.
        /// </summary>
        [Column()] 
        [IRCategory("Permissions Options")]
        [IRDisplayName("Supplementary Permissions")]
        [IRDescription("Select 'Host Permissions' to provide the Visitor with any Permissions the Host has that are not within a 'Permission Group'.\r\nThis can be used if the Visitor only needs access to a few areas that the Host has individual permissions set to.")]
        public VisitorSupplementaryPermissionType SupplementaryPermissionVisitor { get; set; }

        /// <summary>
        /// Defaults to true in Preconstructor. It is hidden only when neither a primary nor a
        /// supplementary permission source is selected, because there would then be nothing to
        /// clear.
        /// </summary>
        [Column()]
        [IRCategory("Permissions Options")]
        [IRDisplayName("Clear Visitor Permissions on Check Out")]
        [IRDescription("Enable this to remove all of the Visitor's Permissions based on the above 'Permission Group Source' and 'Supplementary Permissions' on Check Out from the premises.\r\nThis will remove all access for the Visitor on Check Out, blocking access to the site.")]
        public bool ClearPermissionsOnCheckoutOut { get; set; }



        /// <summary>
        /// Stored form of DefaultScheduledStartTime in TimeSpan ticks of 100 ns each; for example
        /// 09:00 is 9 × 36,000,000,000 = 324,000,000,000 ticks.
        /// </summary>
        [Column()] public long DefaultStartTimeTicks { get; set; }

        /// <summary>
        /// Wrapper over DefaultStartTimeTicks with no Column attribute of its own. The editor
        /// limits input to 0 through 86,400,000 ms, which is 24 hours.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Default Expected Arrival Time")]
        [IRDescription("Select a 'Default Expected Arrival Time' to automatically set the initial values of expected arrival time for Visits of this configuration.\r\nThis value can be updated on an individual Visit basis.\r\nThis value is configured in 24 Hour time.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = ((60 * 60) * 24) * 1000, EditMask = "hh 'Hours' mm 'Minutes'")]
        public TimeSpan DefaultScheduledStartTime
        {
            get
            {
                // No range check is done here, so any tick count in the column, including a
                // negative one or one over a day, comes back unchanged as a TimeSpan.
                return TimeSpan.FromTicks(DefaultStartTimeTicks);
            }
            set
            {
                DefaultStartTimeTicks = value.Ticks;
            }
        }

        /// <summary>
        /// Stored form of DefaultScheduledEndTime, in TimeSpan ticks, using the same conversion as
        /// the start time.
        /// </summary>
        [Column()] public long DefaultEndTimeTicks { get; set; }
        [IRCategory("Configuration")]
        [IRDisplayName("Default Expected Departure Time")]
        [IRDescription("Select a 'Default Expected Departure Time' to automatically set the initial values of expected departure time for Visits of this configuration.\r\nThis value can be updated on an individual Visit basis.\r\nThis value is configured in 24 Hour time.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = ((60 * 60) * 24) * 1000, EditMask = "hh 'Hours' mm 'Minutes'")]
        public TimeSpan DefaultScheduledEndTime
        {
            get
            {
                return TimeSpan.FromTicks(DefaultEndTimeTicks);
            }
            set
            {
                DefaultEndTimeTicks = value.Ticks;
            }
        }

        /// <summary>
        /// When this is null, IsPropertyVisible hides AutoCheckoutDoorDirection, since a direction
        /// means nothing without a door.
        /// </summary>
        [IRCategory("Configuration")]
        [ManyToOne(CascadeDelete = CascadeType.DefaultBehaviour, CascadeUpdate = CascadeType.DefaultBehaviour)]
        [IRDisplayName("Automatic Check Out Door")]
        [IRDescription("Select a door to automatically Check Out Visitors that badge their credentials at this door.\r\nThis will allow contactless Check Out for any visitors who may be Checking Out, after hours or when a Receptionist is not always available.")]
        public Door AutoCheckoutDoor { get; set; }

        /// <summary>
        /// Only shown once AutoCheckoutDoor is set. Preconstructor defaults it to InOut, so badging
        /// in either direction counts.
        /// </summary>
        [IRCategory("Configuration")]        
        [Column()]
        [IRDisplayName("Automatic Check Out Door Direction")]
        [IRDescription("Select a 'Direction' the Visitor needs to pass through to trigger the automatic Check Out.\r\nBased on the 'Automatic Check Out Door' it will only Check Out based on this direction.\r\nIf a Door has been configured with an in and out reader and the Visitor will need to be Checked Out on the relevant door this will allow them to Check Out on either side of the door.")]
        public DoorDirection AutoCheckoutDoorDirection { get; set; }

        /// <summary>
        /// Preconstructor sets this to Delete, which is the most destructive of the four choices.
        /// </summary>
        [IRCategory("Configuration")]
        [Column()]
        [IRDisplayName("Card Handling on Check Out")]
        [IRDescription("Choose what to do with Cards associated with the Visit when the visit ends.\r\n'Suspending' a Card will block Credential use but will keep credentials for future use by the Visitor.\r\n'Remove from Visitor' will keep the Credentials in Integriti's system but remove the card from the Visitor.\r\n'Delete' will completely remove the card and any Credentials from Integriti.")]
        public CardOptionsOnCheckout CardCheckoutOptions { get; set; }

        /// <summary>
        /// Preconstructor sets this to Remove, which is also the enum's zero value.
        /// </summary>
        [Column()]     
        [IRDisplayName("Card Handling on Scan")]
        [IRCategory("Configuration")]
        [IRDescription("Choose what to do with Cards associated with the Visit when the card is scanned.\r\n'Remove Card when Scanned' will completely remove the card and any Credentials from Integriti.\r\nThis value is independent of the Card Handling on Checkout and will remove the card if they are scanned whether or not the Visitor is already checked out and will remove the Card from that Visitor when scanned on either the Automatic Check Out Door or when using the Return Cards Feature.")]
        public CardOptionsOnReturn CardReturnOptions { get; set; }



        /// <summary>
        /// Mapped to the InsideLocation_ID column rather than a column named after the property;
        /// TypeFilter limits the choices to Area and Location entities, even though the property
        /// type is the general Entity.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Location/Area Set on Check In")]
        [IRDescription("Select a Location or Area the Visitor will be set to once Checked In.\r\nThis designed to be used for Muster Reporting and Emergency situations when requiring knowing who is on site. This value will only set their initial Location/Area and will not affect further Locations/Areas the Visitor uses.")]
        [ManyToOne(ColumnName = "InsideLocation_ID")]        
        [TypeFilter(typeof(Area), typeof(Location))]
        public Entity DefaultCheckInVisitorLocation { get; set; }

        /// <summary>
        /// Defaults to true in Preconstructor and is always visible, whether or not
        /// DefaultCheckInVisitorLocation is set.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Location/Area Cleared on Check Out")]
        [IRDescription("Enable this to automatically Clear the Location or Area set when Checked Out.\r\nThis is designed so that Visitors will not be registered on site when using Muster Reporting and Emergency Situations when requiring to know who is on site.")]
        [Column()]
        public bool ClearLocationOnCheckout { get; set; }

        /// <summary>
        /// Required: ValidateBeforeSave throws first of all if this is null, before any other check
        /// runs, so no configuration can be saved without a repeat-visitor match field.
        /// </summary>
        [ManyToOne(CascadeDelete = CascadeType.DefaultBehaviour, CascadeUpdate = CascadeType.DefaultBehaviour)]
        [IRDisplayName("Field to Match Repeat Visitors")]
        [IRCategory("Visitor Options")]
        [IRDescription("Select a Custom Field that allows the same Visitor record to be reused.\r\nThis allows all access history to be tied to that visitor who can be already configured from a previous visit.\r\nThis setting works well with making a Visitor Access History Report.\r\nIf requiring additional details to be entered to repeat Visitors this will load the previous data for the Visitor upon saving.\r\nAny Visitor Details that have been entered in a new Visit will override the currently saved Visitor properties for a preexisting Visitor.\r\nThis value should be unique across all Visitors for the system. \r\nExamples include Email, Employee Id, Phone Number, etc.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public CustomFieldDefinition CustomField { get; set; }

        /// <summary>
        /// Kept as an XML column and hidden from the editor; this class only stores the text and
        /// never reads or parses it.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        [Visibility(VisLevel.Hidden)]  
        public string CheckInAction { get; set; }

        /// <summary>
        /// Hidden XML column like CheckInAction; it is stored here as opaque text.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        [Visibility(VisLevel.Hidden)]
        public string CheckOutAction { get; set; }

        /// <summary>
        /// Chooses which activation time editor is shown: OffsetTime shows
        /// DefaultActivationOffsetTime and FixedTime shows DefaultSetActivationTime. Preconstructor
        /// sets CheckIn, which shows neither.
        /// </summary>
        [IRDisplayName("Visitor Activation")]
        [Column()]
        [IRCategory("Visitor Options")]
        [IRDescription("Select when the Visitor's Account will gain access to the Site.\r\nThis property allows the ability to specify the start time and will prevent access until this time for the Visitor.\r\nSelecting 'Upon Check In' will give the Visitor access when they Check In. This can be useful if no access is desired before they arrive.\r\nSelecting 'Offset before Expected Arrival Time' will provide them with access before they Check In, how early is based on the 'Set Visitor Start Time Offset' value. This option can be used to allow a Visitor to gain access before their Check In time.\r\nSelecting 'Based on a Fixed Time' provides a way to enable access for all Visitors at a set time based on the 'Set Visitor Start Time Fixed'. This is useful to be set when a Site opens for the day.")]
        public VisitorActivationTime ActivationTime { get; set; }

        /// <summary>
        /// Tick storage for DefaultActivationOffsetTime; for example a 30-minute offset is
        /// 18,000,000,000 ticks.
        /// </summary>
        [Column()] public long DefaultActivationOffsetTimeTicks { get; set; }

        /// <summary>
        /// Visible only when ActivationTime is OffsetTime; the editor caps it at 24 hours.
        /// </summary>
        [IRCategory("Visitor Options")]
        [IRDisplayName("Set Visitor Start Time Offset")]
        [IRDescription("Select a 'Default Activation Time Offset' for Visitors of this configuration.\r\nThis option specifies the offset before the expected start time and will prevent access until this time for the Visitor.\r\nThis can be used to allow a Visitor to arrive before their Check In time.\r\nThis value is configured in 24 Hour time.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = ((60 * 60) * 24) * 1000, EditMask = "hh 'Hours' mm 'Minutes'")]
        public TimeSpan DefaultActivationOffsetTime
        {
            get
            {
                return TimeSpan.FromTicks(DefaultActivationOffsetTimeTicks);
            }
            set
            {
                DefaultActivationOffsetTimeTicks = value.Ticks;
            }
        }

        /// <summary>
        /// Tick storage for DefaultSetActivationTime, read as a time of day.
        /// </summary>
        [Column()] public long DefaultSetActivationTimeTicks { get; set; }

        /// <summary>
        /// Visible only when ActivationTime is FixedTime. Its edit mask is hh:mm, whereas the
        /// offset editors show "Hours"/"Minutes" labels.
        /// </summary>
        [IRCategory("Visitor Options")]
        [IRDisplayName("Visitor Activation Time Fixed")]
        [IRDescription("Select a 'Default Fixed Activation Time' for Visitors of this configuration.\r\nThis option specifies a fixed time that will prevent access until this time for the Visitor.\r\nThis can be used to allow a Visitor to arrive before their Check In time.\r\nThis value is configured in 24 Hour time.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = ((60 * 60) * 24) * 1000, EditMask = "hh:mm")]
        public TimeSpan DefaultSetActivationTime
        {
            get
            {
                return TimeSpan.FromTicks(DefaultSetActivationTimeTicks);
            }
            set
            {
                DefaultSetActivationTimeTicks = value.Ticks;
            }
        }

        /// <summary>
        /// Mirrors ActivationTime for the end of access: OffsetTime and FixedTime each reveal one
        /// of the two deactivation time editors. Preconstructor sets CheckOut.
        /// </summary>
        [Column()]
        [IRDisplayName("Visitor De-activation")]
        [IRCategory("Visitor Options")]
        [IRDescription("Select when the Visitor's Account will lose access to the Site.\r\nThis property allows the ability to specify the end time and will provide access until this time for the Visitor.\r\nSelecting 'Upon Check Out' will give the Visitor access until they Check Out. This can be useful if no access is desired after they depart.\r\nSelecting 'Offset after Expected Departure Time' will provide them with access after they Check Out, how late is based on the 'Set Visitor End Time Offset' value. This option can be used to allow a Visitor to gain access after their Check Out time.\r\nSelecting 'Based on a Fixed Time' provides a way to disable access for all Visitors at a set time based on the 'Set Visitor End Time Fixed'. This is useful to be set when a Site closes for the day.")]
        public VisitorDeactivationTime DeactivationTime { get; set; }

        /// <summary>
        /// Tick storage for DefaultDeactivationOffsetTime.
        /// </summary>
        [Column()] public long DefaultDeactivationOffsetTimeTicks { get; set; }

        /// <summary>
        /// Visible only when DeactivationTime is OffsetTime.
        /// </summary>
        [IRDisplayName("Visitor De-activation Time Offset")]
        [IRCategory("Visitor Options")]
        [IRDescription("Select a default De-activation time offset for Visitors of this configuration.\r\nThis option specifies the offset after the end time and will prevent access after this time for the Visitor.\r\nThis can be used to allow a Visitor to depart a bit after their Check Out time.\r\nThis value is configured in 24 Hour time.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = ((60 * 60) * 24) * 1000, EditMask = "hh 'Hours' mm 'Minutes'")]
        public TimeSpan DefaultDeactivationOffsetTime
        {
            get
            {
                return TimeSpan.FromTicks(DefaultDeactivationOffsetTimeTicks);
            }
            set
            {
                DefaultDeactivationOffsetTimeTicks = value.Ticks;
            }
        }


        /// <summary>
        /// Tick storage for DefaultSetDeactivationTime.
        /// </summary>
        [Column()] public long DefaultSetDeactivationTimeTicks { get; set; }

        /// <summary>
        /// Visible only when DeactivationTime is FixedTime.
        /// </summary>
        [IRCategory("Visitor Options")]
        [IRDisplayName("Visitor De-activation Time Fixed")]
        [IRDescription("Select a default De-activation Set time for Visitors of this configuration.\r\nThis option specifies a fixed time that will prevent access after this time for the Visitor.\r\nThis can be used to allow a Visitor to depart a bit after their Check Out time.\r\nThis value is configured in 24 Hour time.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = ((60 * 60) * 24) * 1000, EditMask = "hh:mm")]
        public TimeSpan DefaultSetDeactivationTime
        {
            get
            {
                return TimeSpan.FromTicks(DefaultSetDeactivationTimeTicks);
            }
            set
            {
                DefaultSetDeactivationTimeTicks = value.Ticks;
            }
        }

        /// <summary>
        /// Preconstructor sets Forever, so KeepVisitorDurationDays is hidden until PersistForTime
        /// is chosen.
        /// </summary>
        [IRCategory("Visitor Options")]
        [IRDisplayName("Keep Visitor")]
        [IRDescription("Determine how long Visitors will persist in the Database.\r\nRemoving the Visitor will delete all related Visit records saved.\r\nSelecting 'Persist Forever' will keep them indefinitely.\r\nSelecting 'Persist For Time' will allow the records to stay for a duration set by 'Keep Visitor Duration' property.\r\nSelecting 'Don't Persist' will remove the Visitor on Checkout.\r\nBy default this value is set to 'Persist Forever'.")]
        [Column()]
        public VisitorPersistor KeepVisitor { get; set; }
        /// <summary>
        /// The Range attribute declares 1 to 1095 days, but ValidateBeforeSave does not check it.
        /// Preconstructor sets 60, and the editor only shows it when KeepVisitor is PersistForTime.
        /// </summary>
        [IRCategory("Visitor Options")]
        [Range(1, 1095)]
        [IRDescription("Select a Keep Visitor Duration for Visitors how long Visitors will remain in the system after the last Visit before being deleted.\r\nThis value is set by Days.\r\nBy default this is set to 60 Days.")]
        [Column()]
        [IRDisplayName("Keep Visitor Duration (Days)")]
        public int KeepVisitorDurationDays { get; set; }

        /// <summary>
        /// Preconstructor sets Disable, which hides every other contact setting. Auto makes
        /// ContactHostMessage required, and also ContactHostSubject when the service is an email
        /// service.
        /// </summary>
        [IRCategory("Contact Options")]
        [IRDisplayName("Contact Host on Visitor Check In")]
        [Column()]
        [IRDescription("Select the way in which the Host will be contacted that the associated Visitor has arrived on site.\r\nThis makes it easier to inform the relevant Host of the Visitors arrival.\r\nThe Message will be sent with the relevant Contact information configured for the Host's User properties.")]
        public HostContactOptions ContactHostType { get; set; }     

        /// <summary>
        /// Visible unless ContactHostType is Disable. Its HandlerType decides whether the subject
        /// and HTML options apply; a null service never counts as email.
        /// </summary>
        [IRCategory("Contact Options")]
        [IRDisplayName("Contact Host Communication Service")]
        [ManyToOne(CascadeDelete = CascadeType.DefaultBehaviour, CascadeUpdate = CascadeType.DefaultBehaviour)]
        [IRDescription("Select the type of communication in which the Host will be contacted with by selecting the Relevant Communication Service that is required.")]
        public CommunicationService ContactHostCommunicationService { get; set; }

        /// <summary>
        /// Shown together with ContactHostSubject, only for an email service under Auto contact.
        /// </summary>
        [Column()]
        [IRDisplayName("Contact Host Automatic Use HTML")]
        [IRCategory("Contact Options")]
        [IRDescription("Enable the use of HTML when entering a Default Message sent with the Automatic Sending Message to the Host User.\r\nThis provides a way to format the message being sent to the Host.")]
        public bool ContactHostHtml { get; set; }
      



        /// <summary>
        /// FormatString ties the text to VisitorManagementContext for formatting. It is required on
        /// save only when contact is Auto and the service's HandlerType is EmailServiceSettings.
        /// </summary>
        [IRCategory("Contact Options")]
        [IRDisplayName("Contact Host Automatic Subject")]
        [IRDescription("Add a Default Subject for a Message sent with the Automatic Sending Message to the Host User.\r\nThis provides an at a glance look for the Host to know that their Visitor has arrived.")]
        [Column()]
        [FormatString(FormatType = typeof(VisitorManagementContext))]
        public string ContactHostSubject { get; set; }

        /// <summary>
        /// Required whenever ContactHostType is Auto, whatever the service type, and hidden for
        /// Manual and Disable.
        /// </summary>
        [Column()]
        [FormatString(FormatType = typeof(VisitorManagementContext))]
        [IRDisplayName("Contact Host Automatic Message")]
        [IRCategory("Contact Options")]
        [IRDescription("Write out the Message to send the Host with the Automatic Sending Message giving them context for the Check In or on prompt for contacting the Host User.")]
        public string ContactHostMessage { get; set; }

        /// <summary>
        /// Preconstructor does not assign this, so unless it is set elsewhere it keeps the enum's
        /// zero value, NoCreds.
        /// </summary>
        [Column()]
        [IRCategory("UI Configuration")]
        [IRDisplayName("Display Card Acquire on Check In")]
        [IRDescription("Allows the ability to display the Card Acquire window on a successful Check In.\r\nSelecting If No Active Credentials will only display the Card Acquire Window when the current Visitor has no preexisting Credentials.\r\nSelecting Always will pop up the Card Acquire Window every time on a successful Check In.\r\nSelecting Never will never display this window on Check In.")]
        public CardAcquireWindow DisplayAcquireCard { get; set; }

        /// <summary>
        /// Comma-separated list of property names, edited through a checked combo box;
        /// RequiredFieldsList is the parsed view of it.
        /// </summary>
        [CheckedComboBoxEditor()]
        [IRCategory("UI Configuration")]
        [IRDisplayName("Configurable Properties")]
        [IRDescription("By default Visitor name can be set but this option allows for additional Visitor details to be displayed and edited upon creating a Visit.\r\nThis allows configuration of each Visitor with additional information and Visitor settings changing how the Visitor interacts with Integriti.")]
        [Column()]
        public string RequiredFields { get; set; }


        /// <summary>
        /// Returns a new list on each read, so changes to the result do not touch RequiredFields.
        /// It splits on commas and trims each part: "Email, Phone ,Company" gives Email, Phone and
        /// Company, while "A,,B" keeps an empty middle entry. A null or blank string gives an empty
        /// list.
        /// </summary>
        public List<string> RequiredFieldsList
        {
            get
            {
                if (string.IsNullOrWhiteSpace(RequiredFields))
                    return new List<string>();

                return RequiredFields.Split(',').Select(at => at.Trim()).ToList();
            }
        }

        /// <summary>
        /// JSON text behind Properties; it is read and written only through Json.NET in
        /// GetDefaultProperties and SetDefaultProperties.
        /// </summary>
        [Column()]
        public string VisitorManagementDefaultPropertiesStr { get; set; }


        /// <summary>
        /// Each read deserializes a fresh list, so editing items in place is lost unless the list
        /// is assigned back through the setter, which re-serializes it. A blank string gives an
        /// empty list, but the stored text "null", which is what assigning null writes, makes the
        /// getter return null.
        /// </summary>
        public List<VisitorManagementDefaultProperties> Properties
        {
            get
            {

                if (string.IsNullOrWhiteSpace(VisitorManagementDefaultPropertiesStr))
                    return new List<VisitorManagementDefaultProperties>();

                return GetDefaultProperties(VisitorManagementDefaultPropertiesStr);
            }
            set
            {
                VisitorManagementDefaultPropertiesStr = SetDefaultProperties(value);
            }
        }

        /// <summary>
        /// Thin Json.NET wrapper. Malformed JSON throws from DeserializeObject, and that exception
        /// reaches whoever reads Properties.
        /// </summary>
        List<VisitorManagementDefaultProperties> GetDefaultProperties(string json)
        {
            return JsonConvert.DeserializeObject<List<VisitorManagementDefaultProperties>>(json);
        }

        /// <summary>
        /// Public serializer used by the Properties setter; a null list becomes the JSON text
        /// "null".
        /// </summary>
        public string SetDefaultProperties(List<VisitorManagementDefaultProperties> list)
        {
            return JsonConvert.SerializeObject(list);
        }

        /// <summary>
        /// Runs the base defaults first, then sets this class's defaults, so these values win over
        /// anything the base assigns to the same members.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            PermissionVisitor = VisitorPermissionType.Fixed;
            SupplementaryPermissionVisitor = VisitorSupplementaryPermissionType.None;
            ClearPermissionsOnCheckoutOut = true;
            ClearLocationOnCheckout = true;
            AutoCheckoutDoorDirection = DoorDirection.InOut;
            ActivationTime = VisitorActivationTime.CheckIn;
            DeactivationTime = VisitorDeactivationTime.CheckOut;
            ContactHostType = HostContactOptions.Disable;

            // Card defaults: delete cards on check-out and remove a card when it is scanned.
            CardCheckoutOptions = CardOptionsOnCheckout.Delete;
            CardReturnOptions = CardOptionsOnReturn.Remove;
            // Forever retention; the 60-day duration is set anyway, so it is ready if
            // PersistForTime is chosen later.
            KeepVisitor = VisitorPersistor.Forever;
            KeepVisitorDurationDays = 60;

        }

        /// <summary>
        /// Runs the base checks first, then these checks in order, throwing a plain Exception with
        /// a translated message at the first failure, so only one problem is reported per save
        /// attempt.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
            if (CustomField == null)
            { throw new Exception(TS.Translate("Please enter a 'Field to Match Repeat Visitors' under Visitor Options which is required to search for Pre-existing Visitors before saving.")); }

            // Auto contact cannot send without body text, so a null, empty or whitespace-only
            // message is rejected.
            if (ContactHostType == HostContactOptions.Auto && string.IsNullOrWhiteSpace(ContactHostMessage))
            {
                throw new Exception(TS.Translate("Please make sure to enter the 'Contact Host Automatic Message' if using the Automatic Host Contact Options"));
            }

            // Because of the null-conditional, a null service gives a null HandlerType, the
            // comparison is false, and no subject is demanded. For example, Auto with no service
            // and a message set passes this check.
            if (ContactHostType == HostContactOptions.Auto && ContactHostCommunicationService?.HandlerType == CommunicationHandlerType.EmailServiceSettings  && string.IsNullOrWhiteSpace(ContactHostSubject))
            {
                throw new Exception(TS.Translate("Please make sure to enter the 'Contact Host Automatic Subject' if using the Automatic Host Contact Options"));
            }

            // Matches the visibility rule for PermissionsGroup: the group is only required when it
            // is shown.
            if (PermissionVisitor == VisitorPermissionType.Fixed && PermissionsGroup == null)
            {
                throw new Exception(TS.Translate("Please enter a 'Primary Permissions Group' if using the 'Fixed Permission Group Source"));
            }
        }

        /// <summary>
        /// Compares exact, case-sensitive property names. Any name not listed, including misspelled
        /// ones, falls through to true, so new properties are visible unless a case is added here.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {

                case "SupplementaryPermissionVisitor":
                    return true;

                case "PermissionsGroup":
                    return this.PermissionVisitor == VisitorPermissionType.Fixed;

                case "ClearPermissionsOnCheckoutOut":
                    // False only when both sources are None; for example Fixed plus None, or None
                    // plus Host, both give true.
                    return this.SupplementaryPermissionVisitor != VisitorSupplementaryPermissionType.None || !(this.PermissionVisitor == VisitorPermissionType.None);

                case "ContactHostCommunicationService":
                    return this.ContactHostType != HostContactOptions.Disable;

                case "ContactHostHtml":
                case "ContactHostSubject":
                    // Both conditions must hold: an email service under Manual contact still hides
                    // the subject and HTML options.
                    return this.ContactHostCommunicationService?.HandlerType == CommunicationHandlerType.EmailServiceSettings && this.ContactHostType == HostContactOptions.Auto;

                case "ContactHostMessage":
                    return this.ContactHostType == HostContactOptions.Auto;

                case "DefaultActivationOffsetTime":
                    return this.ActivationTime == VisitorActivationTime.OffsetTime;

                case "DefaultDeactivationOffsetTime":
                    return this.DeactivationTime == VisitorDeactivationTime.OffsetTime;

                case "DefaultSetActivationTime":
                    return this.ActivationTime == VisitorActivationTime.FixedTime;

                case "DefaultSetDeactivationTime":
                    return this.DeactivationTime == VisitorDeactivationTime.FixedTime;

                // Direction only matters once a door is chosen.
                case "AutoCheckoutDoorDirection":
                    return (this.AutoCheckoutDoor != null);

                // Durations are meaningless for Forever or Never retention.
                case "KeepVisitorDurationDays":
                    return (this.KeepVisitor == VisitorPersistor.PersistForTime);

                default:
                    return true;
            }
        }

        /// <summary>
        /// Choices for DisplayAcquireCard; IfRequired is a second name for NoCreds.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CardAcquireWindow
        {
            [IRDescription("If No Active Credentials")]
            NoCreds = 0,
            [IRDescription("Always")]
            Always = 1,
            [IRDescription("Never")]
            Never = 2,
            /// <summary>
            /// Alias with the same value 0 as NoCreds, so parsing "IfRequired" yields NoCreds and
            /// the two cannot be told apart once stored.
            /// </summary>
            IfRequired = NoCreds,
        }

        /// <summary>
        /// Card treatment on check-out, ordered from least to most destructive: 0 Do Nothing
        /// through 3 Delete.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CardOptionsOnCheckout
        {
            [IRDescription("Do Nothing")]
            DoNothing = 0,
            [IRDescription("Remove from Visitor")]
            Remove = 1,
            [IRDescription("Suspend Cards")]
            Suspend = 2,
            [IRDescription("Delete Cards")]
            Delete = 3,
        }

        /// <summary>
        /// Here the zero value is Remove, unlike CardOptionsOnCheckout where zero means Do Nothing.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CardOptionsOnReturn
        {
            [IRDescription("Remove Card When Scanned")]
            Remove = 0,
            [IRDescription("Do Nothing")]
            DoNothing = 1,
        }

        /// <summary>
        /// Zero means either direction, which is the Preconstructor default.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum DoorDirection
        {
            [IRDescription("In or Out")]
            InOut = 0,
            [IRDescription("Out")]
            Out = 1,
            [IRDescription("In")]
            In = 2,
        }

        /// <summary>
        /// Auto is the zero value, so an unassigned field would mean automatic messaging;
        /// Preconstructor sets Disable to avoid that.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum HostContactOptions
        {
            [IRDescription("Automatically Message Host")]
            Auto = 0,
            [IRDescription("Manually Write Message to Host")]
            Manual = 1,
            [IRDescription("Disable")]
            Disable = 2,
        }

        /// <summary>
        /// CheckIn shows no time editor, OffsetTime shows the offset editor and FixedTime shows the
        /// fixed-time editor.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum VisitorActivationTime
        {
            [IRDescription("Upon Check In")]
            CheckIn = 0,
            [IRDescription("Offset Before Expected Arrival Time")]
            OffsetTime = 1,
            [IRDescription("Based on a Fixed Time")]
            FixedTime = 2,
        }

        /// <summary>
        /// Same three-way split as VisitorActivationTime, applied to DeactivationTime and its two
        /// editors.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum VisitorDeactivationTime
        {
            [IRDescription("On Check Out")]
            CheckOut = 0,
            [IRDescription("Offset After Expected Depature Time")]
            OffsetTime = 1,
            [IRDescription("Based on a Fixed Time")]
            FixedTime = 2,
        }

        /// <summary>
        /// Only Fixed needs PermissionsGroup. None, together with a supplementary source of None,
        /// hides the clear-on-check-out option.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum VisitorPermissionType
        {
            [IRDescription("Fixed Permission")]
            Fixed = 0,
            [IRDescription("Host Permission")]
            Host = 1,
            [IRDescription("Host's Visitor Permission Group")]
            HostVisitorProperties = 2,
            [IRDescription("None")]
            None = 3,
        }

        /// <summary>
        /// PersistForTime is the only value that uses KeepVisitorDurationDays; Never is shown as
        /// "Don't Persist".
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum VisitorPersistor
        {
            [IRDescription("Persist Forever")]
            Forever = 0,
            [IRDescription("Persist For Time")]
            PersistForTime = 1,
            [IRDescription("Don't Persist")]
            Never = 2,
        }

        /// <summary>
        /// Host shows the clear-on-check-out option even when the primary source is None.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum VisitorSupplementaryPermissionType
        {
            [IRDescription("None")]
            None = 0,
            [IRDescription("Host Permissions")]
            Host = 1,
        }
    }
}
