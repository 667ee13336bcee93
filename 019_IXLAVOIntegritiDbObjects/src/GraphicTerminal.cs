/*
 * Describes a graphic terminal module as a persisted entity, combining keypad and display settings
 * with one door, one reader and one set of door hardware options. Preconstructor fills in default
 * collections, the reader, the hardware options and a message category. The IDoorAccessModule
 * members expose those single items to generic door code as one-element lists, and replace them by
 * index. Column and relation attributes tell the ORM how each property is stored. The two legacy
 * columns read and write straight through to the hardware options object, so that object must
 * exist before a row is loaded.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(EntityType.GraphicTerminal)]
    [EntityDisplayName("Graphic Terminal", "Graphic Terminals")]
    [Table]
    public partial class GraphicTerminal : LANModuleBase, IDoorAccessModule
    {

        #region VARIABLES

        #region Pre Union 22

        /// <summary>
        /// Maps the pre-Union 22 "Door1EnableReed" column onto
        /// Door1HardwareOptions.EnableReed, so old rows load into the hardware options
        /// object and saves write it back. Setting this before Door1HardwareOptions exists would
        /// throw, which is why Preconstructor creates that object.
        /// </summary>
        [Column(ColumnName = "Door1EnableReed")]
        public bool depricated_Door1EnableReed
        {
            get => Door1HardwareOptions.EnableReed;
            set => Door1HardwareOptions.EnableReed = value;
        }

        /// <summary>
        /// Legacy "Door1Tongue" column, forwarded to Door1HardwareOptions.EnableTongue in the
        /// same way as the reed column above.
        /// </summary>
        [Column(ColumnName = "Door1Tongue")]
        public bool depricated_Door1Tongue
        {
            get => Door1HardwareOptions.EnableTongue;
            set => Door1HardwareOptions.EnableTongue = value;
        }

        #endregion

        private bool door1EnableReedState = false;
        private bool door1TongueState = false;

        private List<TerminalQPair> qPairList;
        private Area area;
        private bool noBeepState;
        private bool entryDisplayState;
        private bool entryBeepState;
        private bool doorSensorEnabled;
        private bool exitBeepState;
        private bool keypadBeepEnabled;
        private bool idleDisplayFlag;
        private bool areaArmingFlag;
        private GraphicTerminalLEDMode ledMode;
        private GraphicTerminalAreaArming areaArming;
        private EndOfLine endOfLine;
        private AirConditioner airConditioner;
        private byte lockoutCount;
        private List<Entity> entities;
        private GraphicTerminalIdleDisplay _IdleTopLine;
        private GraphicTerminalIdleDisplay secondIdleDisplayMode;
        private bool door1EnableReed;
        private MessageCategory inputAlarmCategory;
        private bool door1Tongue;
        private bool keypadLocked;
        private bool entryDisplay;
        private bool entryBeep;
        private bool exitDisplay;
        private bool exitBeep;
        private bool cardAndPinRequired;
        private bool dualAuthFlag;
        private bool antiPassbackFlag;

        private Door door;
        private bool door1Enabled;
        private IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions door1Options;
        private long address;
        private Reader reader;
        private byte displayMode;
        private long entryDelay;
        private long exitDelay;

        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Creates a terminal for the given controller and module number; the body adds nothing
        /// beyond the base constructor.
        /// </summary>
        public GraphicTerminal(Controller controller, int number) : base(controller,number)
        {
        }

        /// <summary>
        /// Empty body; this class sets its own defaults in Preconstructor instead.
        /// </summary>
        public GraphicTerminal()
        {

        }

        protected override void Preconstructor()
        {
            // Runs the base defaults first, so the terminal-specific values below are set on top
            // of them.
            base.Preconstructor();
            // Starts with empty lists rather than null, so callers can add restriction pairs and
            // idle entities to a new terminal straight away.
            this.QPairs = new List<TerminalQPair>();
            this.IdleEntities = new List<Entity>();
            // The default reader for a new terminal is a SiferReader.
            Reader1 = new SiferReader();

            // Hardware options default to onboard Wiegand wiring. The legacy Door1EnableReed and
            // Door1Tongue accessors dereference this object, so it has to be created here.
            this.Door1HardwareOptions = new IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions()
            {
                DoorHardwareType = IXLAVO.Integriti.DbObjects.Doors.DoorHardwareType.OnboardWiegand
            };
            // Gives the terminal its own empty MessageCategory for input alarm messages.
            this.InputAlarmMessagesCategories = new MessageCategory();
        }
        #endregion

        #region IDoorAccessModule
        /// <summary>
        /// Builds a new one-element list on every call. Adding to or replacing items in the
        /// returned list leaves the terminal unchanged, so replacements must go through
        /// SetDoorHole.
        /// </summary>
        List<IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions> IDoorAccessModule.DoorHoles
        {
            get { return new List<IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions> { Door1HardwareOptions }; }
        }

        void IDoorAccessModule.SetDoorHole(int index, IXLAVO.Integriti.DbObjects.Doors.DoorHardwareOptions doorHole)
        {
            // Only slot 0 exists. Any other index is ignored without an error, so SetDoorHole(1,
            // x) leaves Door1HardwareOptions as it was.
            if (index == 0)
            {
                Door1HardwareOptions = doorHole;
            }
        }

        /// <summary>
        /// The counts of one reader, one lock and one lock on the module match the single-element
        /// lists returned by DoorHoles, Readers and Doors.
        /// </summary>
        int IDoorAccessModule.NumReaders
        {
            get { return 1; }
        }

        int IDoorAccessModule.NumLocks
        {
            get { return 1; }
        }

        int IDoorAccessModule.NumLockOnModule
        {
            get { return 1; }
        }

        List<Reader> IDoorAccessModule.Readers
        {
            // Like DoorHoles, this is a fresh list that wraps Reader1; changing it does not change
            // the terminal.
            get { return new List<Reader> { Reader1 }; }
        }

        void IDoorAccessModule.SetReader(int index, Reader newReader)
        {
            // Same index rule as SetDoorHole: only index 0 replaces Reader1, and any other index
            // does nothing.
            if (index == 0)
            {
                Reader1 = newReader;
            }
        }

        List<Door> IDoorAccessModule.Doors
        {
            // A fresh list holding Door1, which may be null when no door is assigned.
            get { return new List<Door> { Door1 }; }
        }

        void IDoorAccessModule.SetDoor(int index, Door newDoor)
        {
            // Only index 0 replaces Door1; any other index is ignored.
            if (index == 0)
            {
                Door1 = newDoor;
            }
        }
        #endregion

        #region DISPLAY PROPERTIES
        /// <summary>
        /// Fixed module type, used to tell this terminal apart from other LAN modules.
        /// </summary>
        public override ModuleType ModuleType
        {
            get { return ModuleType.GraphicTerminal; }
        }

        protected override EntityType EntityType
        {
            get { return EntityType.GraphicTerminal; }
        }

        /// <summary>
        /// The restriction pairs are stored as a one-to-many relation. Deletes and updates cascade
        /// to the pairs, and PreserveOrder keeps them in list order when stored.
        /// </summary>
        [OneToMany(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade, PreserveOrder = true)]
        [Composition]
        [IRDisplayName("Extra Restrictions")]
        public List<TerminalQPair> QPairs
        {
            get { return qPairList; }
            set { qPairList = value; }
        }

        /// <summary>
        /// Stored through the Area_ID foreign key column; null means no associated area.
        /// </summary>
        [ManyToOne(ColumnName = "Area_ID")]
        [IRDescription("Determines the Associated Area for this Terminal. \r\nUsed in conjunction with other Terminal options.")]
        [IRCategory("General")]
        [IRDisplayName("Associated Area")]
        public Area AssociatedArea
        {
            get { return area; }
            set { area = value; }
        }

        /// <summary>
        /// Marked as needing firmware 23.0, like the entry and exit display and beep options below.
        /// </summary>
        [Column]
        [RequiredFirmwareVersion("23.0")]
        [IRCategory("General")]
        [IRDisplayName("No Keypad Beep")]
        [IRDescription("No beep feedback when keys are pressed.")]
        public bool NoBeep
        {
            get
            {
                return noBeepState;
            }

            set
            {
                noBeepState = value;
            }
        }

        [IRDescription("Show Entry Timer countdown for the associated Area.")]
        [IRDisplayName("Entry Display")]
        [IRCategory("General")]
        [RequiredFirmwareVersion("23.0")]
        [Column]
        public bool EntryDisplay
        {
            get
            {
                return entryDisplayState;
            }

            set
            {
                entryDisplayState = value;
            }
        }

        [RequiredFirmwareVersion("23.0")]
        [IRDescription("Beep during entry timer for the associated Area.")]
        [IRCategory("General")]
        [IRDisplayName("Entry Beep")]
        [Column]
        public bool EntryBeep
        {
            get
            {
                return entryBeepState;
            }

            set
            {
                entryBeepState = value;
            }
        }

        [IRCategory("General")]
        [IRDescription("Show Exit Timer countdown for the associated Area.")]
        [Column]
        [RequiredFirmwareVersion("23.0")]
        [IRDisplayName("Exit Display")]
        public bool ExitDisplay
        {
            // The value of ExitDisplay is kept in the field doorSensorEnabled.
            get
            {
                return doorSensorEnabled;
            }

            set
            {
                doorSensorEnabled = value;
            }
        }

        [Column]
        [IRDescription("Beep during exit timer for the associated Area.")]
        [RequiredFirmwareVersion("23.0")]
        [IRDisplayName("Exit Beep")]
        [IRCategory("General")]
        public bool ExitBeep
        {
            get
            {
                return exitBeepState;
            }

            set
            {
                exitBeepState = value;
            }
        }
        #endregion

    }
}
