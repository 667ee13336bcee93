/*
 * Holds one part of the menu group entity: a set of saved permission settings. Most are booleans
 * for acknowledging and clearing alarms, silencing sirens, securing areas, free access and
 * installer login; two are enums for remote review access. Each property wraps a private field,
 * and its setter returns early when the value is unchanged, so OnPropertyChanged fires only on a
 * real change. Default values come from a lookup keyed by the entity name and the property name.
 * The constructor applies them when setDefaults is true, and callers can also apply them later by
 * calling SetDefaultValues.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.Linq;

    
  using Mapping = IXLAVO.ORM.Mapping;






  

using IXLAVO.Util;
    using System.Xml.Serialization;
    
    using Translation = IXLAVO.Util.Translation;


    /// <summary>
    /// Menu Group Details.
    /// </summary>
    [Mapping.TypeId(DbObjects.EntityType.MenuGroup)]
    
    [Mapping.Table]
    [Serializable]
    [Translation.EntityDisplayName("Menu Group", "Menu Groups")]
    public partial class MenuGroup : GlobalEntity
    {
        /// <summary>
        /// Backing field for AdjustCount. Only the property setter and SetDefaultValues write it.
        /// Its View attribute joins two permission identifiers with a "|" separator.
        /// </summary>
        bool _adjustCount;
        /// <summary>
        ///      Adjust Door Program Logic Counters
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Adjust Door Program Logic Counters")]
        [View(PermissionStore.MenuGroup.AdjustCost + "|" + PermissionStore.MenuGroup.AdjustCount)]
        [SaveChanged]
        public bool AdjustCount
        {
            get { return _adjustCount; }
            // The equality check keeps notifications to real changes. For example, setting true
            // while the field is already true returns before OnPropertyChanged is called. The name
            // string passed to OnPropertyChanged must match the property name, so renaming the
            // property means updating this string as well.
            set
            {   if(_adjustCount == value) return;
                _adjustCount = value; OnPropertyChanged("AdjustCount"); }
        }
        
        /// <summary>
        /// Backing field for SecureAllowed. In its View argument, concatenating null adds nothing,
        /// so the string ends with the "|" separator and has no second identifier. The same form
        /// appears on several other properties below.
        /// </summary>
        bool _secureAllowed;
        /// <summary>
        ///      Can Secure Area
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can Secure Area")]
        [View(PermissionStore.MenuGroup.SecureAreaAllowed + "|" + null)]
        [SaveChanged]
        public bool SecureAllowed
        {
            get { return _secureAllowed; }
            set
            {   if(_secureAllowed == value) return;
                _secureAllowed = value; OnPropertyChanged("SecureAllowed"); }
        }
        
        bool _freeAccessAllowed;
        /// <summary>
        ///      Can free access a door/all doors
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can free access a door/all doors")]
        [View(PermissionStore.MenuGroup.FreeAccessAllowed + "|" + null)]
        [SaveChanged]
        public bool FreeAccessAllowed
        {
            get { return _freeAccessAllowed; }
            set
            {   if(_freeAccessAllowed == value) return;
                _freeAccessAllowed = value; OnPropertyChanged("FreeAccessAllowed"); }
        }
        
        /// <summary>
        /// Backing field for InstallerAccess. It follows the same early-return and notify pattern
        /// as the other boolean settings.
        /// </summary>
        bool _installerAccess;
        /// <summary>
        ///      Can login through UCMS to access installer UI.
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can login through UCMS to access installer UI.")]
        [View(PermissionStore.MenuGroup.InstallerAccess + "|" + null)]
        [SaveChanged]
        public bool InstallerAccess
        {
            get { return _installerAccess; }
            set
            {   if(_installerAccess == value) return;
                _installerAccess = value; OnPropertyChanged("InstallerAccess"); }
        }
        
        /// <summary>
        /// Holds an enum value rather than a boolean. The setter still compares with ==, which on
        /// an enum compares the underlying numbers.
        /// </summary>
        ReviewBase.Levels _reviewLevel;
        /// <summary>
        ///      Access level for reviewing database updates from a remote Integriti Review instance.
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Access level for reviewing database updates from a remote Integriti Review instance.")]
        [View(PermissionStore.MenuGroup.ReviewAccessLevel + "|" + null)]
        [SaveChanged]
        public ReviewBase.Levels ReviewLevel
        {
            get { return _reviewLevel; }
            set
            {   if(_reviewLevel == value) return;
                _reviewLevel = value; OnPropertyChanged("ReviewLevel"); }
        }
        
        /// <summary>
        /// Holds a flags enum. The setter compares the whole combined value, so a change to any
        /// single flag raises one notification for ReviewClassification.
        /// </summary>
        ReviewClassificationFlags _reviewClassification;
        /// <summary>
        ///      If @@ReviewAccess is enabled, the classification  of the Integriti instance.
        /// </summary>
        [Mapping.Column]
        [Translation.Description("If @@ReviewAccess is enabled, the classification  of the Integriti instance.")]
        [View(PermissionStore.MenuGroup.ReviewClassification + "|" + null)]
        [SaveChanged]
        public ReviewClassificationFlags ReviewClassification
        {
            get { return _reviewClassification; }
            set
            {   if(_reviewClassification == value) return;
                _reviewClassification = value; OnPropertyChanged("ReviewClassification"); }
        }
        
        /// <summary>
        /// Backing field for AckClearLatch. Its View attribute names AckClearEnAlarm as the second
        /// permission. AckAllMessages, ClearEnLog, AllowAckAll, AckClearAnnunciate and
        /// AckClearENFault use that same second permission.
        /// </summary>
        bool _ackClearLatch;
        /// <summary>
        ///      Can Ack and Clear alarms where the Area is on a Latch Reason Code
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can Ack and Clear alarms where the Area is on a Latch Reason Code")]
        [View(PermissionStore.MenuGroup.AckClearLatchedAreaAlarm + "|" + PermissionStore.MenuGroup.AckClearEnAlarm)]
        [SaveChanged]
        public bool AckClearLatch
        {
            get { return _ackClearLatch; }
            set
            {   if(_ackClearLatch == value) return;
                _ackClearLatch = value; OnPropertyChanged("AckClearLatch"); }
        }
        
        bool _ackAllMessages;
        /// <summary>
        ///      Can view all item that are for Ack/Clear
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can view all item that are for Ack/Clear")]
        [View(PermissionStore.MenuGroup.AckViewAll + "|" + PermissionStore.MenuGroup.AckClearEnAlarm)]
        [SaveChanged]
        public bool AckAllMessages
        {
            get { return _ackAllMessages; }
            set
            {   if(_ackAllMessages == value) return;
                _ackAllMessages = value; OnPropertyChanged("AckAllMessages"); }
        }
        
        /// <summary>
        /// Backing field for SirensOff. It is separate from _allSirensOff below, and each has its
        /// own permission identifier and its own default.
        /// </summary>
        bool _sirensOff;
        /// <summary>
        ///      Can turn off sirens for specific alarm
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can turn off sirens for specific alarm")]
        [View(PermissionStore.MenuGroup.SilenceSirens + "|" + null)]
        [SaveChanged]
        public bool SirensOff
        {
            get { return _sirensOff; }
            set
            {   if(_sirensOff == value) return;
                _sirensOff = value; OnPropertyChanged("SirensOff"); }
        }
        
        bool _allSirensOff;
        /// <summary>
        ///      Can turn off all sirens
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can turn off all sirens")]
        [View(PermissionStore.MenuGroup.SilenceAllSirens + "|" + null)]
        [SaveChanged]
        public bool AllSirensOff
        {
            get { return _allSirensOff; }
            set
            {   if(_allSirensOff == value) return;
                _allSirensOff = value; OnPropertyChanged("AllSirensOff"); }
        }
        
        /// <summary>
        /// The property name ClearEnLog differs from its permission identifier,
        /// AckClearLockoutEnAlarm. Any lookup by name must use the right one of the two.
        /// </summary>
        bool _clearEnLog;
        /// <summary>
        ///      Can clear alarms at access points
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can clear alarms at access points")]
        [View(PermissionStore.MenuGroup.AckClearLockoutEnAlarm + "|" + PermissionStore.MenuGroup.AckClearEnAlarm)]
        [SaveChanged]
        public bool ClearEnLog
        {
            get { return _clearEnLog; }
            set
            {   if(_clearEnLog == value) return;
                _clearEnLog = value; OnPropertyChanged("ClearEnLog"); }
        }
        
        bool _allowAckAll;
        /// <summary>
        ///      Allow user to Ack/Clear all alarms
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Allow user to Ack/Clear all alarms")]
        [View(PermissionStore.MenuGroup.AckClearAllAlarms + "|" + PermissionStore.MenuGroup.AckClearEnAlarm)]
        [SaveChanged]
        public bool AllowAckAll
        {
            get { return _allowAckAll; }
            set
            {   if(_allowAckAll == value) return;
                _allowAckAll = value; OnPropertyChanged("AllowAckAll"); }
        }
        
        /// <summary>
        /// The permission on AckClearENAlarm is AckClearEnAlarm. That identifier is the second
        /// entry in the View attribute of six other properties in this class.
        /// </summary>
        bool _ackClearENAlarm;
        /// <summary>
        ///      Can recognise alarms at access points
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can recognise alarms at access points")]
        [View(PermissionStore.MenuGroup.AckClearEnAlarm + "|" + null)]
        [SaveChanged]
        public bool AckClearENAlarm
        {
            get { return _ackClearENAlarm; }
            set
            {   if(_ackClearENAlarm == value) return;
                _ackClearENAlarm = value; OnPropertyChanged("AckClearENAlarm"); }
        }
        
        bool _ackClearAnnunciate;
        /// <summary>
        ///      Can recognise annunciate alarms
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can recognise annunciate alarms")]
        [View(PermissionStore.MenuGroup.AckClearAnnunciate + "|" + PermissionStore.MenuGroup.AckClearEnAlarm)]
        [SaveChanged]
        public bool AckClearAnnunciate
        {
            get { return _ackClearAnnunciate; }
            set
            {   if(_ackClearAnnunciate == value) return;
                _ackClearAnnunciate = value; OnPropertyChanged("AckClearAnnunciate"); }
        }
        
        bool _ackClearENFault;
        /// <summary>
        ///      Can recognise fault alarms
        /// </summary>
        [Mapping.Column]
        [Translation.Description("Can recognise fault alarms")]
        [View(PermissionStore.MenuGroup.AckClearFaultAlarm + "|" + PermissionStore.MenuGroup.AckClearEnAlarm)]
        [SaveChanged]
        public bool AckClearENFault
        {
            get { return _ackClearENFault; }
            set
            {   if(_ackClearENFault == value) return;
                _ackClearENFault = value; OnPropertyChanged("AckClearENFault"); }
        }
        
        /// <summary>
        /// Creates a new MenuGroup from all default values.
        /// </summary>
		public MenuGroup(bool setDefaults = false) : base(setDefaults)
        {
// When setDefaults is false, every field keeps its CLR default: false for the booleans and zero
// for the two enums. The flag is still passed to the base constructor first, so base
// initialisation runs before the defaults are loaded here.
if(setDefaults)
            {
               SetDefaultValues();
            }
        }

        /// <summary>
        /// Sets all values to their default values.
        /// </summary>
        public void SetDefaultValues()
        {
            // Assigns the backing fields directly rather than going through the setters, so
            // loading defaults raises no property-change notifications. The (bool) cast unboxes
            // the looked-up object and throws InvalidCastException if that object is not a boxed
            // bool.
            _adjustCount = (bool)Defaults.DefaultValue("MenuGroup", "AdjustCount");
            _secureAllowed = (bool)Defaults.DefaultValue("MenuGroup", "SecureAllowed");
            _freeAccessAllowed = (bool)Defaults.DefaultValue("MenuGroup", "FreeAccessAllowed");
            _installerAccess = (bool)Defaults.DefaultValue("MenuGroup", "InstallerAccess");
            // The enum defaults go through Convert.ToInt32 rather than a direct cast, so any
            // numeric type or numeric string converts. For example, a boxed long 2 becomes int 2
            // and then the enum member with value 2. A null lookup result converts to 0.
            _reviewLevel = (ReviewBase.Levels)Convert.ToInt32(Defaults.DefaultValue("MenuGroup", "ReviewLevel"));
            // Uses the same conversion as ReviewLevel, so a combined flags default comes through
            // as its single integer, for example 3 for the flags with values 1 and 2.
            _reviewClassification = (ReviewClassificationFlags)Convert.ToInt32(Defaults.DefaultValue("MenuGroup", "ReviewClassification"));
            _ackClearLatch = (bool)Defaults.DefaultValue("MenuGroup", "AckClearLatch");
            _ackAllMessages = (bool)Defaults.DefaultValue("MenuGroup", "AckAllMessages");
            _sirensOff = (bool)Defaults.DefaultValue("MenuGroup", "SirensOff");
            _allSirensOff = (bool)Defaults.DefaultValue("MenuGroup", "AllSirensOff");
            _clearEnLog = (bool)Defaults.DefaultValue("MenuGroup", "ClearEnLog");
            _allowAckAll = (bool)Defaults.DefaultValue("MenuGroup", "AllowAckAll");
            _ackClearENAlarm = (bool)Defaults.DefaultValue("MenuGroup", "AckClearENAlarm");
            _ackClearAnnunciate = (bool)Defaults.DefaultValue("MenuGroup", "AckClearAnnunciate");
            // Each persisted property has one line here, and its key matches the property name. A
            // new column needs a matching line and a matching default entry, or it will keep its
            // CLR default.
            _ackClearENFault = (bool)Defaults.DefaultValue("MenuGroup", "AckClearENFault");
        }
    }
};
