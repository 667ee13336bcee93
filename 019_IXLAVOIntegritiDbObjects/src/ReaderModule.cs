/*
 * Models a LAN reader module that serves two doors, four reader slots and two lift cars, with
 * persisted settings for door behaviour, offline operation, the zone end-of-line scheme and OSDP
 * reader options. Preconstructor sets the defaults: two onboard Wiegand readers, two EmptyReader
 * slots, onboard Wiegand hardware for both door locks, an Rs232 serial reader, and OverrideEOL
 * turned on. The IDoorAccessModule members return the readers, doors and door hardware as new
 * positional lists. Their setters write back to the matching slot by zero-based index, so list
 * order and setter index must agree. IsPropertyVisible reports two of the OSDP options as not
 * visible.
 */
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The TypeId attribute and the ModuleType and EntityType overrides all identify this class as
    /// TwoDoorReader.
    /// </summary>
    [Serializable]
    [TypeId(EntityType.TwoDoorReader)]
    [EntityDisplayName("Reader Module", "Reader Modules")]
    [Table]
    public class ReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        #region Constructors

        /// <summary>
        /// Passes the owning controller and the module number straight to the base class; no other
        /// setup happens in this constructor.
        /// </summary>
        public ReaderModule(Controller controller, int number) : base(controller, number)
        {
        }

        public ReaderModule()
        {
        }

        protected override void Preconstructor()
        {
            // Base defaults are applied first, so the assignments below win over anything the base
            // sets for the same members.
            base.Preconstructor();
            // New modules start with EOL overridden, whereas a plain bool field would otherwise
            // start false.
            OverrideEOL = true;

            //default to onboard 2 door reader
            Reader1 = new OnboardWiegandReader { ReaderNumber = 1 }; 
            Reader2 = new OnboardWiegandReader { ReaderNumber = 2 }; 
            // Slots 3 and 4 get EmptyReader objects instead of null, so after this runs, Readers
            // and ReaderSummary see four non-null entries.
            Reader3 = new EmptyReader(); 
            Reader4 = new EmptyReader(); 

            // LockNumber 1 and 2 pair each door's hardware with one of the module's two locks,
            // matching NumLockOnModule = 2. Both use onboard Wiegand, like Reader1 and Reader2.
            Door1HardwareOptions = new Doors.DoorHardwareOptions { DoorHardwareType = Doors.DoorHardwareType.OnboardWiegand, LockNumber = 1 };
            Door2HardwareOptions = new Doors.DoorHardwareOptions { DoorHardwareType = Doors.DoorHardwareType.OnboardWiegand, LockNumber = 2 };

            // The serial reader slot is filled with a new Rs232 object rather than left null.
            SerialReader = new Rs232();
        }
        #endregion

        #region Properties


        /// <summary>
        /// Both overrides return TwoDoorReader, the same value used in the class's TypeId
        /// attribute.
        /// </summary>
        public override ModuleType ModuleType => ModuleType.TwoDoorReader;
        protected override DbObjects.EntityType EntityType => DbObjects.EntityType.TwoDoorReader;


        #region Readers

        /// <summary>
        /// This is the first of four reader slots. Reader1 to Reader4 map to indices 0 to 3 in
        /// IDoorAccessModule.Readers and SetReader, and this slot is mapped through the Reader1_ID
        /// column.
        /// </summary>
        [IRDescription("Settings for Reader 1")]
        [Composition]
        [IRDisplayName("Reader 1")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader1_ID")]
        public Reader Reader1
        {
            get => _reader1;
            set => _reader1 = value;
        }
        Reader _reader1;

        /// <summary>
        /// Second slot, index 1. Preconstructor sets it to onboard Wiegand reader number 2.
        /// </summary>
        [IRDescription("Settings for Reader 2")]
        [Composition]
        [IRDisplayName("Reader 2")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader2_ID")]
        public Reader Reader2
        {
            get => _reader2;
            set => _reader2 = value;
        }
        Reader _reader2;

        /// <summary>
        /// Third slot, index 2. Preconstructor sets it to an EmptyReader.
        /// </summary>
        [IRDescription("Settings for Reader 3")]
        [Composition]
        [IRDisplayName("Reader 3")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader3_ID")]
        public Reader Reader3
        {
            get => _reader3;
            set => _reader3 = value;
        }
        Reader _reader3;

        /// <summary>
        /// Fourth slot, index 3. Preconstructor sets it to an EmptyReader.
        /// </summary>
        [IRDescription("Settings for Reader 4")]
        [Composition]
        [IRDisplayName("Reader 4")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader4_ID")]
        public Reader Reader4
        {
            get => _reader4;
            set => _reader4 = value;
        }
        Reader _reader4;

        [IRDisplayName("Reader Summary")]
        public string ReaderSummary
        {
            // Computed on every read from the four slots in order, so EmptyReader or null entries
            // are passed along too. There is no setter and no backing field.
            get => GetReaderSummary(new List<Reader> { Reader1, Reader2, Reader3, Reader4 });
        }

        #endregion

        #region Door Access Control

        /// <summary>
        /// Door 1 is index 0 in IDoorAccessModule.Doors and SetDoor, and is mapped through the
        /// Door1 column.
        /// </summary>
        [IRDescription("Select the first Door to be assigned to this Reader Module. The Door nominated will be controlled and monitored by this Module.")]
        [IRCategory("Door Access Control")]
        [IRDisplayName("Door 1")]
        [ManyToOne(ColumnName = "Door1")]
        public Door Door1
        {
            get => _door1;
            set => _door1 = value;
        }
        Door _door1;

        /// <summary>
        /// Hardware for door 1 is index 0 of DoorHoles and SetDoorHole, and defaults to onboard
        /// Wiegand lock 1. It is held separately from Door1, so assigning a door does not change
        /// this value.
        /// </summary>
        [Composition]
        [IRCategory("Door Access Control")]
        [IRDisplayName("Door 1 Hardware")]
        [ManyToOne(ColumnName = "Door1Hardware_ID")]
        public Doors.DoorHardwareOptions Door1HardwareOptions
        {
            get => _door1HardwareOptions;
            set => _door1HardwareOptions = value;
        }
        Doors.DoorHardwareOptions _door1HardwareOptions;


        /// <summary>
        /// Door 2 is index 1 in Doors and SetDoor. It may stay null when one door uses both readers
        /// for entry and exit.
        /// </summary>
        [IRDescription("Select the second Door to be assigned to this Reader Module if required. \r\nIf this Reader Module is providing Entry and Exit Readers for the same Door, then a second Door is not assigned. \r\nThe Door nominated will be controlled and monitored by this Module.")]
        [IRCategory("Door Access Control")]
        [IRDisplayName("Door 2")]
        [ManyToOne(ColumnName = "Door2")]
        public Door Door2
        {
            get => _door2;
            set => _door2 = value;
        }
        Door _door2;

        /// <summary>
        /// Index 1 of DoorHoles and SetDoorHole; defaults to onboard Wiegand lock 2.
        /// </summary>
        [Composition]
        [IRCategory("Door Access Control")]
        [IRDisplayName("Door 2 Hardware")]
        [ManyToOne(ColumnName = "Door2Hardware_ID")]
        public Doors.DoorHardwareOptions Door2HardwareOptions
        {
            get => _door2HardwareOptions;
            set => _door2HardwareOptions = value;
        }
        Doors.DoorHardwareOptions _door2HardwareOptions;

        [IRCategory("Door Access Control")]
        [IRDisplayName("Disable Slam Cache")]
        [IRDescription("Disable the door off-line cache (SLAM only)")]
        [Column]
        public bool DisableSlamCache
        {
            get => _disableCache;
            set => _disableCache = value;
        }
        bool _disableCache;

        [IRCategory("Door Access Control")]
        [IRDisplayName("No Valid / Invalid Outputs")]
        [IRDescription("Disables the valid & invalid outputs, so they can be used as general purpose AUX's")]
        [Column]
        public bool NoLEDs
        {
            get => _nOLEDs;
            set => _nOLEDs = value;
        }
        bool _nOLEDs;

        /// <summary>
        /// Preconstructor sets this to true, so unlike the other door flags here it is on for a new
        /// module.
        /// </summary>
        [IRCategory("Door Access Control")]
        [IRDisplayName("Override EOL")]
        [IRDescription("Override rex/ren eol for all doors, i.e. simple NO switch")]
        [Column]
        public bool OverrideEOL
        {
            get => _overrideEOL;
            set => _overrideEOL = value;
        }
        bool _overrideEOL;

        [IRCategory("Door Access Control")]
        [IRDisplayName("Custodial Lock")]
        [IRDescription("Enables Custodial Lock Mode. (only for use with compliant custodial locks)")]
        [Column]
        public bool CustodialLock
        {
            get => _custodialLock;
            set => _custodialLock = value;
        }
        bool _custodialLock;

        
        
        #endregion

        #region Lift Access Control

        /// <summary>
        /// Select the first Lift to be assigned to this Reader Module.  Access control for the nominated Lift will be provided by this Module.
        /// </summary>
        [IRDescription("Select the first Lift to be assigned to this Reader Module.  Access control for the nominated Lift will be provided by this Module.")]
        [IRCategory("Lift Access Control")]
        [IRDisplayName("Lift Car 1")]
        [ManyToOne(ColumnName = "Lift1")]
        public LiftCar LiftCar1
        {
            // Lift cars are not part of IDoorAccessModule, so Doors, SetDoor and the other
            // interface members never read or write them.
            get => _liftCar1;
            set => _liftCar1 = value;
        } 
        LiftCar _liftCar1;

        /// <summary>
        /// Select the second Lift to be assigned to this Reader Module.  Access control for the nominated Lift will be provided by this Module. 
        /// Note that Reader Modules for Lift Control are often installed in the Lift Car.  This means that a second Lift Car is usually not assigned to a Reader Module.
        /// </summary>
        [IRDescription("Select the second Lift to be assigned to this Reader Module.  Access control for the nominated Lift will be provided by this Module. \r\nNote that Reader Modules for Lift Control are often installed in the Lift Car.  This means that a second Lift Car is usually not assigned to a Reader Module.")]
        [IRCategory("Lift Access Control")]
        [IRDisplayName("Lift Car 2")]
        [ManyToOne(ColumnName = "Lift2")]
        public LiftCar LiftCar2
        {
            get => _liftCar2;
            set => _liftCar2 = value;
        } 
        LiftCar _liftCar2;


        #endregion

        #region Offline Operation

        /// <summary>
        /// Select the period for which a Cached Card will be retained in the Cache from the last time it was used - new only
        /// </summary>
        [IRDescription("Select the period for which a Cached Card will be retained in the Cache from the last time it was used - new only.")]
        [IRDisplayName("Card Cache Time")]
        [IRCategory("Offline Operation")]
        [Column]
        public Reader.CacheTime CardCacheTime 
        { 
            // CardCacheTime and ButtonCacheTime share the Reader.CacheTime type. Preconstructor
            // sets neither, so both start at that type's default value.
            get => _cardCacheTime; 
            set => _cardCacheTime = value; 
        }
        Reader.CacheTime _cardCacheTime;
        
        /// <summary>
        /// Select the period for which a Cached Button operation will be retained in the Cache from the last time it was used - new only
        /// </summary>
        [IRDisplayName("Button Cache Time")]
        [IRCategory("Offline Operation")]
        [Column]
        [IRDescription("Select the period for which a Cached Button operation will be retained in the Cache from the last time it was used - new only")]
        public Reader.CacheTime ButtonCacheTime 
        { 
            get => _buttonCacheTime; 
            set => _buttonCacheTime = value; 
        }
        Reader.CacheTime _buttonCacheTime;
        
        /// <summary>
        /// Uses Reader.BackupMode, and Preconstructor does not set it. The description limits the
        /// setting to one reader model and lists three modes: no offline access, the first two
        /// backup cards, or cached cards.
        /// </summary>
        [IRDisplayName("Offline Function")]
        [IRDescription("Determines which card credentials the reader will process in offline mode. \r\nThis offline function is only supported by the Concept 3000 Two Door Readers (C3K 2DAM). \r\nNone - No Card access when Module is offline. \r\nFirst 2 Credentials Pass - Allow access for the first 2 Backup Cards only when Module is offline. \r\nUse Cached Credentials - Allow access to Cards stored in the local Cache when Module is offline.")]
        [Column]
        [IRCategory("Offline Operation")]
        public Reader.BackupMode OfflineMode 
        { 
            get => _offlineMode; 
            set => _offlineMode = value; 
        }
        Reader.BackupMode _offlineMode;

        #endregion

        #region Inputs
        /// <summary>
        /// Select the End of Line Resistor Scheme for an Integriti 2-Door Reader Module.
        /// </summary>
        [IRDisplayName("EOL for Zones")]
        [IRDescription("Select the End of Line Resistor Scheme for an Integriti 2-Door Reader Module.")]
        [IRCategory("Inputs")]
        [ManyToOne(ColumnName = "EOLRange")]
        public EndOfLine EOLRange 
        { 
            // Refers to a separate EndOfLine entity through the EOLRange column. Preconstructor
            // leaves it unassigned.
            get => _eoLRange; 
            set => _eoLRange = value; 
        }
        EndOfLine _eoLRange;
        #endregion

        #region LAN Module
        /// <summary>
        /// Indicates there is no hardware for this module.  HLI / Software 'phantom card reads' can use programmed readers (requires license)
        /// </summary>
        [IRDisplayName("Phantom Module")]
        [IRDescription("Indicates there is no hardware for this module.  HLI / Software 'phantom card reads' can use programmed readers (requires license)")]
        [IRCategory("LAN Module")]
        [Column]
        public bool PhantomModule 
        { 
            // No other member in this class reads this flag; it starts false.
            get => _phantomModule; 
            set => _phantomModule = value; 
        }
        bool _phantomModule;
        #endregion

        /// <summary>
        /// Dual User requirement for Entry at first Door (Only relevant while module offline).
        /// </summary>
        [IRDisplayName("Door 1 Entry dual user")]
        [IRDescription("Dual User requirement for Entry at first Door (Only relevant while module offline).")]
        [Column]
        [IRCategory("Offline Operation")]
        public bool Door1Offline_Entry_dual_user 
        { 
            // The eight offline door flags follow one pattern: door 1 or 2, Entry or Exit, and
            // either a dual-user or a button flag. Each is a plain persisted bool that starts
            // false, and each sits in the Offline Operation category even though it is declared
            // outside that region.
            get => _d1oEDU; 
            set => _d1oEDU = value; 
        }
        bool _d1oEDU;
        /// <summary>
        /// Dual User requirement for Entry at second Door (Only relevant while module offline).
        /// </summary>
        [IRDisplayName("Door 2 Entry dual user")]
        [IRDescription("Dual User requirement for Entry at second Door (Only relevant while module offline).")]
        [IRCategory("Offline Operation")]
        [Column]
        public bool Door2Offline_Entry_dual_user 
        { 
            get => _d2oEDU; 
            set => _d2oEDU = value; 
        }
        bool _d2oEDU;
        /// <summary>
        /// Dual User requirement for Exit at first Door (Only relevant while module offline).
        /// </summary>
        [IRDisplayName("Door 1 Exit dual user")]
        [IRDescription("Dual User requirement for Exit at first Door (Only relevant while module offline).")]
        [Column]
        [IRCategory("Offline Operation")]
        public bool Door1Offline_Exit_dual_user 
        { 
            get => _d1oXDU; 
            set => _d1oXDU = value; 
        }
        bool _d1oXDU;
        /// <summary>
        /// Dual User requirement for Exit at second Door (Only relevant while module offline).
        /// </summary>
        [IRDisplayName("Door 2 Exit dual user")]
        [IRDescription("Dual User requirement for Exit at second Door (Only relevant while module offline).")]
        [Column]
        [IRCategory("Offline Operation")]
        public bool Door2Offline_Exit_dual_user 
        { 
            get => _d2oXDU; 
            set => _d2oXDU = value; 
        }
        bool _d2oXDU;
        /// <summary>
        /// REN button will operate at first Door (Only relevant while module offline). If not enabled the REN button operation will be the same as online.
        /// </summary>
        [IRDisplayName("Door 1 Entry ren button")]
        [IRDescription("REN button will operate at first Door (Only relevant while module offline). If not enabled the REN button operation will be the same as online.")]
        [Column]
        [IRCategory("Offline Operation")]
        public bool Door1Offline_Entry_ren_button 
        { 
            // Entry flags refer to the REN button and exit flags to the REX button, one of each
            // per door.
            get => _d1oER; 
            set => _d1oER = value; 
        }
        bool _d1oER;
        /// <summary>
        /// REN button will operate at second Door (Only relevant while module offline). If not enabled the REN button operation will be the same as online.
        /// </summary>
        [IRDisplayName("Door 2 Entry ren button")]
        [IRDescription("REN button will operate at second Door (Only relevant while module offline). If not enabled the REN button operation will be the same as online.")]
        [Column]
        [IRCategory("Offline Operation")]
        public bool Door2Offline_Entry_ren_button 
        { 
            get => _d2oER; 
            set => _d2oER = value; 
        }
        bool _d2oER;
        /// <summary>
        /// REX button will operate at first Door (Only relevant while module offline). If not enabled the REX button operation will be the same as online.
        /// </summary>
        [IRDisplayName("Door 1 Exit rex button")]
        [IRDescription("REX button will operate at first Door (Only relevant while module offline). If not enabled the REX button operation will be the same as online.")]
        [Column]
        [IRCategory("Offline Operation")]
        public bool Door1Offline_Exit_rex_button 
        { 
            get => _d1oXR; 
            set => _d1oXR = value; 
        }
        bool _d1oXR;
        /// <summary>
        /// REX button will operate at second Door (Only relevant while module offline). If not enabled the REX button operation will be the same as online.
        /// </summary>
        [IRDisplayName("Door 2 Exit rex button")]
        [IRDescription("REX button will operate at second Door (Only relevant while module offline). If not enabled the REX button operation will be the same as online.")]
        [Column]
        [IRCategory("Offline Operation")]
        public bool Door2Offline_Exit_rex_button 
        { 
            get => _d2oXR; 
            set => _d2oXR = value; 
        }
        bool _d2oXR;

        #region Serial Reader

        [Composition]
        [ManyToOne(ColumnName = "SerialReader_ID")]
        public Rs232 SerialReader 
        { 
            // Unlike the other settings, SerialReader has no display attributes. Preconstructor
            // fills it with a new Rs232.
            get => _serialReader; 
            set => _serialReader = value; 
        }
        Rs232 _serialReader;
        #endregion

        #region OSDP Options
        [IRDisplayName("SIFER Local Feedback")]
        [IRCategory("OSDP Options")]
        [IRDescription("Set to have SIFER readers respond immediately when a card is read")]
        [Column]
        public bool OSDP_LocalFeedback 
        { 
            // Still persisted through its column, but IsPropertyVisible reports it, together with
            // OSDP_ProximityFeedback, as not visible.
            get => _osdpLocalFeedback; 
            set => _osdpLocalFeedback = value; 
        }

        bool _osdpLocalFeedback;

        [IRDisplayName("OSDP Disable Auto-Addressing")]
        [IRCategory("OSDP Options")]
        [IRDescription("Disable auto-addressing altogether.  Necessary for sharing the bus with some other OSDP devices.")]
        [Column]
        public bool OSDP_DisableAutoAddressing 
        { 
            get => _osdpDisableAutoAddressing; 
            set => _osdpDisableAutoAddressing = value; 
        }

        bool _osdpDisableAutoAddressing;

        [IRCategory("OSDP Options")]
        [IRDisplayName("OSDP Crypt Mode")]
        [IRDescription("Sets the mode of encryption on the OSDP bus for this module.\n    [None] - Communications are sent without any encryption\n    [Default] - Communications are encrypted as per the OSDP standard\n    [Custom] - Communications are encrypted using a Contoso key (custom keys are permitted within the OSDP standard for extra security), and will therefore only work with Contoso equipment\n\nNote Contoso equipment is compatible with any setting.")]
        [Column]
        public OSDPCryptMode OSDP_CryptMode 
        { 
            // Stored as an OSDPCryptMode value. Preconstructor does not set it, so a new module
            // starts at that type's default.
            get => _osdpCryptMode; 
            set => _osdpCryptMode = value; 
        }

        OSDPCryptMode _osdpCryptMode;


        [IRDisplayName("SIFER Proximity Feedback")]
        [IRCategory("OSDP Options")]
        [IRDescription("If selected, SIFER readers will click and flash when card is detected, until it is close enough to read.")]
        [Column]
        public bool OSDP_ProximityFeedback 
        { 
            // Reported as not visible by IsPropertyVisible, although it is still persisted.
            get => _osdpProximityFeedback; 
            set => _osdpProximityFeedback = value; 
        }
        bool _osdpProximityFeedback;

        [IRCategory("OSDP Options")]
        [IRDescription("Set to disable reader flash feedback when the capsense proximity is detected.")]
        [Column]
        [RequiredFirmwareVersion("23.0")]
        public bool OSDP_DisableTouchFeedback 
        { 
            // Unlike the other OSDP options, this one and OSDP_AutoCardRepeat carry a
            // RequiredFirmwareVersion attribute and no IRDisplayName.
            get => _osdpDisableTouchFeedback; 
            set => _osdpDisableTouchFeedback = value; 
        }

        bool _osdpDisableTouchFeedback;

        [IRCategory("OSDP Options")]
        [IRDescription("Set to enable auto repeat badge card credential if held at a reader.")]
        [Column]
        [RequiredFirmwareVersion("23.0")]
        public bool OSDP_AutoCardRepeat 
        { 
            get => _osdpAutoCardRepeat; 
            set => _osdpAutoCardRepeat = value; 
        }

        bool _osdpAutoCardRepeat;

        #endregion

        #region Deprecated

        /// <summary>
        /// These flags map to column names without the depricated_ prefix, so stored values still
        /// load into them. No other member in this class reads them.
        /// </summary>
        [Column(ColumnName = "Door1EnableReed")]
        public bool depricated_Door1EnableReed 
        { 
            get => _depricated_Door1EnableReed; 
            set => _depricated_Door1EnableReed = value; 
        }
        bool _depricated_Door1EnableReed;

        [Column(ColumnName = "Door2EnableReed")]
        public bool depricated_Door2EnableReed 
        { 
            get => _depricated_Door2EnableReed; 
            set => _depricated_Door2EnableReed = value; 
        }
        bool _depricated_Door2EnableReed;

        [Column(ColumnName = "Door1Tongue")]
        public bool depricated_Door1Tongue 
        { 
            get => _depricated_Door1Tongue; 
            set => _depricated_Door1Tongue = value; 
        }
        bool _depricated_Door1Tongue;

        [Column(ColumnName = "Door2Tongue")]
        public bool depricated_Door2Tongue 
        { 
            get => _depricated_Door2Tongue; 
            set => _depricated_Door2Tongue = value; 
        }
        bool _depricated_Door2Tongue;

        #endregion

        #endregion

        #region IDoorAccessModule Members

        /// <summary>
        /// Builds a new two-element list on each access: index 0 is Door1HardwareOptions and index
        /// 1 is Door2HardwareOptions, matching SetDoorHole. Adding to or replacing items in the
        /// returned list does not update the module.
        /// </summary>
        List<Doors.DoorHardwareOptions> IDoorAccessModule.DoorHoles => new List<Doors.DoorHardwareOptions> { Door1HardwareOptions, Door2HardwareOptions };
        void IDoorAccessModule.SetDoorHole(int door, Doors.DoorHardwareOptions hardware)
        {
            // The index is zero-based: 0 sets door 1 and 1 sets door 2. Any other value leaves
            // both unchanged without an error; for example, SetDoorHole(2, h) does nothing.
            switch (door)
            {
                case 0:
                    Door1HardwareOptions = hardware;
                    return;
                case 1:
                    Door2HardwareOptions = hardware;
                    return;
            }
        }

        /// <summary>
        /// These counts match the lists below: Readers has four entries, while DoorHoles and Doors
        /// have two each.
        /// </summary>
        int IDoorAccessModule.NumReaders => 4;

        int IDoorAccessModule.NumLocks => 2;

        /// <summary>
        /// Both locks counted by NumLocks sit on the module itself.
        /// </summary>
        int IDoorAccessModule.NumLockOnModule => 2;
        /// <summary>
        /// Order Reader1 to Reader4 matches SetReader indices 0 to 3. Entries may be EmptyReader
        /// objects or null, and the list is rebuilt on every access.
        /// </summary>
        List<Reader> IDoorAccessModule.Readers => new List<Reader> { Reader1, Reader2, Reader3, Reader4 };
        List<Door> IDoorAccessModule.Doors => new List<Door> { Door1, Door2 };
        void IDoorAccessModule.SetDoor(int door, Door doorObj)
        {
            // Indices other than 0 and 1 are ignored without an error, as in SetDoorHole.
            if (door == 0) { Door1 = doorObj; }
            else if (door == 1) { Door2 = doorObj; }
        }

        void IDoorAccessModule.SetReader(int door, Reader readerObj)
        {
            // Despite its name, the door parameter is a zero-based reader slot index from 0 to 3,
            // not a door number. For example, SetReader(2, r) replaces Reader3, and any value
            // outside 0 to 3 changes nothing.
            switch (door)
            {
                case 0:
                    Reader1 = readerObj;
                    break;
                case 1:
                    Reader2 = readerObj;
                    break;
                case 2:
                    Reader3 = readerObj;
                    break;
                case 3:
                    Reader4 = readerObj;
                    break;
            }
        }

        public bool IsPropertyVisible(string propertyName)
        {
            // Uses an exact, case-sensitive match on the two property names, so every other name,
            // including an unknown name or null, is reported visible. Renaming either property
            // without updating these strings would make it visible again.
            if (propertyName == "OSDP_LocalFeedback" || propertyName == "OSDP_ProximityFeedback")
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
