using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The TypeId attribute and the EntityType override at line 117 both name EntityType.LiftCar,
    /// so they must be kept in step if either changes.
    /// </summary>
    [Table]
    [TypeId(EntityType.LiftCar)]
    [EntityDisplayName("Lift Car","Lift Cars")]
    [Serializable]
    public partial class LiftCar : ControllerEntity
    {

        /// <summary>
        /// The lift mode
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum Mode
        {
            /// <summary>
            /// No lift interface.
            /// </summary>
            [IRDescription("(None)")]
            None = 0,

            /// <summary>
            /// Low level interface without button feedback.
            /// </summary>
            [IRDescription("Low Level (No Button Feedback)")]
            EnableOnly = 1,

            /// <summary>
            /// Low level interface with button feedback.
            /// </summary>
            [IRDescription("Low Level (Button Feedback)")] ButtonFeedback = 2,

            /// <summary>
            /// High level interface to the EMS.
            /// </summary>
            [IRDescription("High Level / EMS")]HighLevel = 3
        }

        /// <summary>
        /// The EMS (lift system) client type
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum EMSTypes
        {
            /// <summary>
            /// The ems car panel client
            /// </summary>
            [IRDescription("Car Panel")]EmsCarPanel = 0,

            /// <summary>
            /// The ems destination panel client
            /// </summary>
            [IRDescription("Destination Panel")]EmsDestinationPanel = 1,

            /// <summary>
            /// The ems home floor caller client
            /// </summary>
            [IRDescription("Home Floor Caller")]EmsHomeFloorCaller = 2,

            /// <summary>
            /// The ems home and user floors client
            /// </summary>
            [IRDescription("Home and User Floors")]EmsHomeAndUserFloors = 3,

            // Cars of the Schindler PORT lift system (020 SchindlerPortClient keys them by their alternate field too)
            Schindler = 4,

            // Cars the Schindler lift import makes (020 LiftFloorSync); no source gives its number: the next free one
            None = 5
        }

        /// <summary>
        /// The fields below back properties whose accessors only read and write them, so a field
        /// and its property always hold the same value.
        /// </summary>
        private Auxiliary validAux;
        /// <summary>
        /// This handler reference is mapped with cascade rules, so deleting the communication
        /// service sets this field to null rather than deleting the lift car. Code reading it must
        /// allow for null.
        /// </summary>
        private CommunicationService softwareHLIHandler;
        private EMSTypes emsType;
        /// <summary>
        /// DeviceId is unsigned, so it runs from 0 to 4,294,967,295 and can never be negative.
        /// </summary>
        private uint deviceId;
        private LiftGroup emsGroup;
        /// <summary>
        /// The EMS terminal and lift numbers are single bytes, so each is limited to 0 to 255.
        /// </summary>
        private byte eMSTerminalId;
        private byte eMSLiftNumber;
        private LiftFloor emsFloor;
        /// <summary>
        /// This holds the persisted tick count for ButtonEnableHoldTime. The TimeSpan property is
        /// only a view over it.
        /// </summary>
        private long buttonEnableHoldTimeTicks;
        private Entity hardwareEntity;
        private Auxiliary errorAux;
        /// <summary>
        /// Each flag below is persisted as a column and defaults to false on a new car until it is
        /// set.
        /// </summary>
        private bool addFloors;
        private bool use2ndEnables;
        private bool offlineLift;
        private bool globalPermissions;
        private bool noDefaultMask;
        private bool authorisedFloors;
        /// <summary>
        /// Unlike the other fields these two have no access modifier, so they are private by C#
        /// default.
        /// </summary>
        LANModuleBase hLIReader;
        /// <summary>
        /// This is a byte reader number on HLIReader, in the range 0 to 255.
        /// </summary>
        byte hLIReaderNumber;
        /// <summary>
        /// This list is created in Preconstructor and owned by the car through the Composition
        /// mapping. Its order is preserved when persisted, so insertion order is significant.
        /// </summary>
        private List<LiftQPair> qPairs;

        /// <summary>
        /// Initializes a new instance of the <see cref="LiftCar"/> class.
        /// </summary>
        public LiftCar()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LiftCar"/> class.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <param name="number">The number.</param>
        public LiftCar(Controller controller, int number) : base(controller, number)
        {
        }

        /// <summary>
        /// This must return the same type as the TypeId attribute on the class.
        /// </summary>
        protected override EntityType EntityType
        {
            get { return EntityType.LiftCar; }
        }

        /// <summary>
        /// Gets or sets the lift mode.
        /// </summary>
        [IRDisplayName("Lift Mode")]
        [Column, IRCategory("Lift Configuration")]
        [IRDescription("Select the Interface Mode used for this Lift Car.")]
        [Visibility(Level = VisLevel.Default_WithAutoExpand)]
        public Mode LiftMode { get; set; }

        /// <summary>
        /// Gets or sets the type of the lift.
        /// </summary>
        [IRDisplayName("Lift Type")]
        [ManyToOne(ColumnName = "LiftType")]
        [TypeFilter(typeof(LiftType), typeof(QualifiedLiftType))]
        [IRCategory("Lift Configuration")]
        [IRDescription("Select the Lift Type or Qualified Lift Type for use with this Lift Car. \r\n" +
                       "The selected Lift Type or Qualified Lift Type will determine how this particular Lift will function. \r\n"+
                       "Lift Types and Qualified Lift Types are programmed separately.  There are no default Lift Types.")]
        public Entity LiftType { get; set; }

        /// <summary>
        /// Gets or sets the lift floors.
        /// </summary>
        [IRDisplayName("Lift Floors")]
        [ManyToMany("RefLiftCarFloors", LocalColumnName = "LiftCar_ID")]
        [IRCategory("Lift Configuration")]
        [IRDescription("Define the Floors to be serviced by this Lift Car.")]
        public List<LiftFloor> LiftFloors { get; set; }

        /// <summary>
        /// Gets or sets the button on time (expressed in ticks).
        /// </summary>
        /// <value>
        /// The button on time ticks.
        /// </value>
        [Column]
        public long ButtonOnTimeTicks { get; set; }

        /// <summary>
        /// Gets or sets the button on time.
        /// <para>
        /// Determines how long the operator buttons are enabled
        /// </para>
        /// </summary>
        /// <value>
        /// The button on time.
        /// </value>
        [TimeEditor(MinimumValueMS = 0,
            MaximumValueMS = ((0xFFFF) * 1000),
            EditMask = "hh 'hours' mm 'mins' ss 'secs'"), PersistedProperty("ButtonOnTimeTicks")]
        [IRDisplayName("Button On Time")]
        [IRCategory("Lift Configuration")]
        [IRDescription("Determines how long lift buttons are enabled when the Lift is accessed by Users that do not have the “Disability” option enabled.")]
        public TimeSpan ButtonOnTime
        {
            get
            {
                // The column stores raw ticks of 100 ns each, so 1 second is 10,000,000 ticks. The
                // editor maximum of 0xFFFF * 1000 ms is 65,535,000 ms, which is 65,535 s (18 h 12
                // m 15 s) or 655,350,000,000 ticks.
                return TimeSpan.FromTicks(ButtonOnTimeTicks);
            }
            // The setter stores the ticks unchanged and does not clamp to the editor range. Values
            // set from code can therefore exceed the editor maximum, or be negative.
            set { ButtonOnTimeTicks = value.Ticks; }
        }

        /// <summary>
        /// Gets or sets the handicapped button on time (expressed in ticks).
        /// </summary>
        /// <value>
        /// The button on time ticks.
        /// </value>
        [Column]
        public long HandicappedButtonOnTimeTicks { get; set; }

        /// <summary>
        /// Gets or sets the Handicapped button on time.
        /// <para>
        /// Determines how long the operator buttons are enabled
        /// </para>
        /// </summary>
        /// <value>
        /// The Handicapped button on time.
        /// </value>
        [TimeEditor(MinimumValueMS = 0,
            MaximumValueMS = ((0xFFFF) * 1000),
            EditMask = "hh 'hours' mm 'mins' ss 'secs'"), PersistedProperty("HandicappedButtonOnTimeTicks")]
        [IRDisplayName("Disability Button On Time")]
        [IRCategory("Lift Configuration")]
        [IRDescription("Determines how long lift buttons are enabled when the Lift is accessed by Users that have the “Disability” option enabled.")]
        public TimeSpan HandicappedButtonOnTime
        {
            get
            {
                // This uses the same tick encoding and the same 65,535 s editor ceiling as
                // ButtonOnTime, but it is stored in its own column.
                return TimeSpan.FromTicks(HandicappedButtonOnTimeTicks);
            }
            // The setter stores value.Ticks without range checks, so only the editor enforces the
            // 0 to 65,535 s bounds.
            set { HandicappedButtonOnTimeTicks = value.Ticks; }
        }

        /// <summary>
        /// Gets or sets the valid aux.
        /// </summary>
        [ManyToOne(ColumnName = "ValidAux_ID")]
        [IRDescription("This aux is turned on when a valid card is presented.")]
        [IRDisplayName("Valid Aux")]
        [IRCategory("Lift Configuration")]
        public Auxiliary ValidAux
        {
            get { return validAux; }
            set { validAux = value; }
        }

        /// <summary>
        /// Gets or sets the software HLI handler.
        /// </summary>
        /// <value>The software hli handler.</value>
        [ManyToOne(ColumnName = "LiftHandler_ID", CascadeDelete = CascadeType.SetNull,
            CascadeUpdate = CascadeType.Cascade)]
        [IRDisplayName("Software HLI Handler")]
        [IRCategory("High Level")]
        [IRDescription("The software HLI lift communications handler for this lift car. This is typically the Communication Handler that relates to this lift's server which is either Veldadex or Schindler.")]
        public CommunicationService SoftwareHLIHandler
        {
            set { softwareHLIHandler = value; }
            get
            {
                return softwareHLIHandler;
            }
        }

        /// <summary>
        /// Gets or sets the EMS type.
        /// </summary>
        [IRDisplayName("EMS Type")]
        [Column]
        [IRCategory("High Level")]
        [IRDescription("If High Level interface is in use, select an EMS Type to use.")]
        public EMSTypes EMSType { get { return emsType; } set { emsType = value; } }

        /// <summary>
        /// Gets or sets the device unique identifier.
        /// </summary>
        [IRDisplayName("Device ID")]
        [Column]
        [IRCategory("High Level")]
        [IRDescription("Unique device ID to send to the lift system")]
        public uint DeviceId { get { return deviceId; } set { deviceId = value; } }
        /// <summary>
        /// Gets or sets the ems group.
        /// </summary>
        /// <value>The ems group.</value>
        [ManyToOne(ColumnName = "EmsGroup_ID")]
        [IRDisplayName("Lift Group")]
        [IRDescription("If High Level interface is in use, select a Lift Group to define the EMS parameters for this Lift Car. \r\n"+
                       "Lift Groups are programmed separately.")]
        [IRCategory("High Level")]
        public LiftGroup EmsGroup { get { return emsGroup; } set { emsGroup = value; } }

        /// <summary>
        /// Gets or sets the EMS terminal identifier.
        /// </summary>
        /// <value>The EMS terminal unique identifier.</value>
        [IRDisplayName("EMS Terminal ID")]
        [Column]
        [IRDescription("If High Level interface is in use, identifies the EMS Terminal associated with this Lift Car.")]
        [IRCategory("High Level")]
        public byte EMSTerminalId { get { return eMSTerminalId; } set { eMSTerminalId = value; } }

        /// <summary>
        /// Gets or sets the EMS lift number.
        /// </summary>
        /// <value>The EMS lift number.</value>
        [IRDisplayName("EMS Lift ID")]
        [Column]
        [IRDescription("If High Level interface is in use, program an EMS Lift Number to identify this Lift Car to the EMS.")]
        [IRCategory("High Level")]
        public byte EMSLiftNumber { get { return eMSLiftNumber; } set { eMSLiftNumber = value; } }

        /// <summary>
        /// Gets or sets the ems floor.
        /// </summary>
        /// <value>The ems floor.</value>
        [ManyToOne(ColumnName = "LiftFloor_ID")]
        [IRDisplayName("EMS Floor Number")]
        [IRDescription("If High Level interface is in use, program an EMS Floor Number to identify the Floor to the EMS.")]
        [IRCategory("High Level")]
        public LiftFloor EMSFloor { get { return emsFloor; } set { emsFloor = value; } }


        /// <summary>
        /// Gets or sets the valid aux time (expressed in ticks).
        /// </summary>
        /// <value>
        /// The valid aux time ticks.
        /// </value>
        [Column]
        public long ValidAuxTimeTicks { get; set; }

        /// <summary>
        /// Gets or sets the valid aux time.
        /// <para>
        /// Determines how long the valid aux is on for high level lifts
        /// </para>
        /// </summary>
        /// <value>
        /// The valid aux time.
        /// </value>
        [TimeEditor(MinimumValueMS = 0,
            MaximumValueMS = ((0xFFFF) * 1000),
            EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRCategory("High Level")]
        [IRDisplayName("Valid Aux Time")]
        [IRDescription("Time to turn on valid aux when using high level lifts.")]
        public TimeSpan ValidAuxTime
        {
            get
            {
                // The value is read from ValidAuxTimeTicks, the persisted column, so the TimeSpan
                // is always derived and never stored separately.
                return TimeSpan.FromTicks(ValidAuxTimeTicks);
            }
            // Writing this property changes ValidAuxTimeTicks directly, at 10,000,000 ticks per
            // second.
            set { ValidAuxTimeTicks = value.Ticks; }
        }

        /// <summary>
        /// Gets or sets the hardware entity.
        /// </summary>
        /// <value>
        /// The hardware entity.
        /// </value>
        [IRDisplayName("Hardware Interface")]
        [IRDescription("Selects either the LAN Module (if using Unibus Lift Cards) or the first Auxiliary (if using Zone Expanders) that will be used for Floor outputs.")]
        [ManyToOne(ColumnName = "HardwareEntity")]
        [TypeFilter(typeof(LANModuleBase), typeof(CommsTask), typeof(Auxiliary))]
        [IRCategory("Low Level")]
        public Entity HardwareEntity
        {
            // This can hold a LAN module, a comms task or an auxiliary, as the TypeFilter allows.
            // Callers must check the runtime type before using members of a particular one.
            get { return hardwareEntity; }
            set { hardwareEntity = value; }
        }

        /// <summary>
        /// Gets or sets the error aux.
        /// </summary>
        /// <value>
        /// The error aux.
        /// </value>
        [ManyToOne(ColumnName = "ErrorAux_ID")]
        [IRDescription("If a Low Level interface is in use, this aux is turned on when an invalid card is presented or another error is encountered.")]
        [IRDisplayName("Error Aux")]
        [IRCategory("Low Level")]
        public Auxiliary ErrorAux
        {
            get { return errorAux; }
            set { errorAux = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [add floors].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [add floors]; otherwise, <c>false</c>.
        /// </value>
        [IRDisplayName("Add Floors")]
        [Column, IRCategory("Low Level"),
         IRDescription(
             "Set to Yes IF you require additional Floor buttons to immediately be enabled when another User presents their Card to the Reader while the previous User’s buttons are still enabled")]
        public bool AddFloors { get { return addFloors; } set { addFloors = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [use2nd enables].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use2nd enables]; otherwise, <c>false</c>.
        /// </value>
        [IRDisplayName("Use 2nd Enables")]
        [IRDescription("Refer EN50131.")]
        [Column, IRCategory("Low Level")]
        public bool Use2ndEnables
        {
            get { return use2ndEnables; }
            set { use2ndEnables = value;}
        }

        /// <summary>
        /// Gets or sets a value indicating whether [offline lift].
        /// </summary>
        /// <value>
        /// <c>true</c> if [offline lift]; otherwise, <c>false</c>.
        /// </value>
        [IRDisplayName("Offline Lift")]
        [IRCategory("High Level")]
        [Column]
        [IRDescription("This lift handles the permission when system if offline in HLI")]
        public bool OfflineLift
        {
            get { return offlineLift; }
            set { offlineLift = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [global permissions].
        /// </summary>
        /// <value>
        /// <c>true</c> if [global permissions]; otherwise, <c>false</c>.
        /// </value>
        [IRDisplayName("Global Permissions")]
        [IRDescription("This lift handles the global permissions of HLI")]
        [Column]
        [IRCategory("High Level")]
        public bool GlobalPermissions
        {
            get { return globalPermissions; }
            set { globalPermissions = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [no default mask].
        /// </summary>
        /// <value>
        /// <c>true</c> if [no default mask]; otherwise, <c>false</c>.
        /// </value>
        [IRDisplayName("No Default Mask")]
        [IRDescription("When checked, the default masks will not be sent to the EMS.")]
        [Column,IRCategory("High Level")]
        public bool NoDefaultMask
        {
            get { return noDefaultMask; }
            set { noDefaultMask = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [authorised floors].
        /// </summary>
        /// <value>
        /// <c>true</c> if [authorised floors]; otherwise, <c>false</c>.
        /// </value>
        [IRDisplayName("Authorised Floors")]
        [IRDescription("When checked, only authorised floors can be accessed.")]
        [Column]
        [IRCategory("High Level")]
        public bool AuthorisedFloors
        {
            get { return authorisedFloors; }
            set { authorisedFloors = value; }
        }

        /// <summary>
        /// Gets or sets the hli reader module.
        /// </summary>
        /// <value>
        /// The hli reader module.
        /// </value>
        [IRDisplayName("Associated Reader Module")]
        [IRDescription("When the HLI receives card data for this lift, it will create reads from this reader module.")]
        [ManyToOne(ColumnName = "HLI_Reader_ID")]
        [TypeFilter(typeof(ReaderModule))]
        [IRCategory("High Level")]
        public LANModuleBase HLIReader
        {
            get { return hLIReader; }
            set { hLIReader = value; }
        }

        /// <summary>
        /// Gets or sets the hli reader number.
        /// </summary>
        /// <value>
        /// The hli reader number.
        /// </value>
        [IRDisplayName("Associated Reader Number")]
        [IRDescription("When the HLI receives card data for this lift, it will create reads from this reader on the 'Associated Reader Module'.")]
        [Column]
        [IRCategory("High Level")]
        public byte HLIReaderNumber
        {
            get { return hLIReaderNumber; }
            set { hLIReaderNumber = value; }
        }

        /// <summary>
        /// Gets or sets the button enable hold ticks.
        /// </summary>
        /// <value>
        /// The button enable hold ticks.
        /// </value>
        [Column]
        public long ButtonEnableHoldTimeTicks
        {
            // This accessor reads the raw tick value that ButtonEnableHoldTime converts.
            get { return buttonEnableHoldTimeTicks; }
            set { buttonEnableHoldTimeTicks = value; }
        }

        /// <summary>
        /// Gets or sets the button enable hold time.
        /// </summary>
        /// <value>
        /// The button enable hold time.
        /// </value>
        [IRDisplayName("Button Enable Hold Time")]
        [TimeEditor(MinimumValueMS = 0,
            MaximumValueMS = 429496729500,
            EditMask = "dd 'days,' hh 'hours' mm 'mins' ss 'secs'"), PersistedProperty("ButtonEnableHoldTimeTicks")]
        [IRCategory("Low Level")]
        [IRDescription("Time to hold enable after button feed-back")]
        public TimeSpan ButtonEnableHoldTime
        {
            get
            {
                // The editor ceiling here is 429,496,729,500 ms, which is 4,294,967,295 * 100 ms,
                // or about 4,971 days. That is why the edit mask includes days. In ticks it is
                // about 4.29e15, well inside the range of a long.
                return TimeSpan.FromTicks(ButtonEnableHoldTimeTicks);
            }
            // As with the other timings, the setter stores ticks directly and does not enforce the
            // editor limits.
            set { ButtonEnableHoldTimeTicks = value.Ticks; }
        }
        /// <summary>
        /// Gets or sets the q pairs.
        /// </summary>
        /// <value>
        /// The q pairs.
        /// </value>
        [IRDescription("If the Lift Car does not service all Floors, permissions may be programmed to define one or more Floors or Floor Lists that are serviced and/or are not serviced by this Lift Car and when these restrictions apply.")]
        [OneToMany(PreserveOrder = true), Composition]
        [IRDisplayName("Restricted Floors")]
        public List<LiftQPair> QPairs { get { return qPairs; } set { qPairs = value; } }

        /// <summary>
        /// Preconstructors this instance.
        /// </summary>
        protected override void Preconstructor()
        {
            // The base initialisation runs first so that entity state from ControllerEntity is in
            // place before the collections are assigned.
            base.Preconstructor();
            // Creating the lists here means QPairs and LiftFloors start empty rather than null, so
            // code that adds to or enumerates them needs no null check unless a caller later
            // assigns null.
            QPairs = new List<LiftQPair>();
            // LiftFloors is a many-to-many mapping through RefLiftCarFloors. An empty list means
            // the car serves no floors.
            LiftFloors = new List<LiftFloor>();
        }
    }
}
