/*
 * Defines the abstract, database-mapped base for a door's configuration. It holds the door type,
 * the inside and outside areas and locations, the unlock times, the free-access period and the REN
 * input mode. Each concrete subclass supplies its DoorConfigType and whether it supports dynamic
 * unlock time. The static factory picks the subclass that matches a controller type. Unlock times
 * are stored as Int64 tick columns and exposed through TimeSpan wrappers that read and write those
 * same columns.
 */
using System;
using System.ComponentModel;
using IXLAVO.Integriti;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Doors;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    [TypeDescriptionProvider(typeof(DBObjectPropertyDescriptorProvider))]
    [EntityDisplayName("Door Configuration", "Door Configurations")]
    [TypeConverter( typeof(DisplayNameExpandableObjectConverter) )]
    public abstract class DoorConfiguration : DBObject, IDynamicUnlockTime
    {
        

        #region Enumeration Types

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum RenInputMode : byte
        {
            [IRDescription("Standard")]
            Standard = 0,
            [IRDescription("Break Glass Monitor")]
            BreakGlass,
            [IRDescription("Privacy Toggle")]
            PrivacyToggle,
            [IRDescription("Access Toggle")]
            AccessToggle,
            [IRDescription("Apartment Toggle")]
            ApartmentToggle,
            [IRDescription("Show State" )]
            ShowState,
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum DoorConfigType
        {
            [IRDescription("Integriti Door")]
            IntegritiDoor = 0,

            [IRDescription("Salto Door")]
            SaltoDoor = 1,

            [IRDescription("Dormakaba Door")]
            DormakabaDoor = 2,

            InceptionDoor = 3,
        }

        #endregion

        public DoorConfiguration()
        {
            // Each new instance gets a fresh random key at construction, before any property is
            // set.
            ID = System.Guid.NewGuid();
        }

        public static DoorConfiguration DoorConfigFromControllerType(ControllerType controllerType)
        {

            // The mapping is one subclass per supported controller type, so adding a controller
            // type needs a case here. Otherwise it reaches the default branch and throws.
            switch (controllerType)
            {
                case ControllerType.SaltoController:        return new SaltoDoorConfiguration();
                case ControllerType.IntegritiController:    return new IntegritiDoorConfiguration();
                case ControllerType.DormakabaController:    return new DormakabaDoorConfiguration();
                case ControllerType.InceptionController: return new InceptionDoorConfiguration();
                // An unknown third-party controller yields null rather than an exception, so
                // callers must check the result before using it.
                case ControllerType.UnknownThirdPartyController: return null;
                // The message is translated with the controller type's description filled into
                // {0}.
                default: throw new Exception( TS.TranslateFS( "Unable to create Door Configuration: Unsupported Controller Type selected ({0})", new object[] { controllerType.Description() } ) );
            }
        }

        /// <summary>
        /// There is no stored field behind this property; it returns whatever the subclass's Type
        /// override returns. The attribute maps it to the raw SQL DoorConfiguration.TypeID with
        /// NotInSelect set.
        /// </summary>
        [IRDisplayName("Configuration Type"), ProjectedColumn( RawSQL = "DoorConfiguration.TypeID", NotInSelect = true)]
        public DoorConfigType ConfigType
        {
            get
            {
                return Type;
            }
        }

        protected abstract DoorConfigType Type { get; }

        [PrimaryKey]
        public Guid ID { get; set; }


        /// <summary>
        /// Declared as the general Entity type; the TypeFilter attribute restricts the choices to
        /// DoorType or QualifiedDoorType.
        /// </summary>
        [ManyToOne ( ColumnName = "DoorType" )]
        [TypeFilter ( typeof(DoorType), typeof(QualifiedDoorType) )]
        [IRDisplayName( "Door Type" )]
        [IRDescription( "The selected Door Type or Qualified Door Type will determine how this particular door will function.\r\nIf a Qualified Door Type is assigned, then on any access attempt, the Door operation is determined by the first Door Type in the list that is currently valid." )]
        [Visibility( VisLevel.Default_WithAutoExpand )]
        [IRCategory( "Door Configuration" )]
        public Entity DoorType { get; set; }

        [ManyToOne( ColumnName = "InsideArea_ID" )]
        [IRDisplayName( "Inside Area" )]
        [IRDescription( "Select the Area that is on the inside of the Door. Inside Area is defined when security arming and user control features are required.\r\n(Area Arming feature is not supported for all third party doors)" )]
        [IRCategory( "Door Configuration" )]
        public Area InsideArea { get; set; }

        [ManyToOne( ColumnName = "OutsideArea_ID" )]
        [IRDisplayName( "Outside Area" )]
        [IRDescription( "Select the Area that is on the outside of the Door.\r\nOutside Area is defined when security arming and user control features are required.\r\nNormally left set to “None” if the Door is a perimeter Door.  i.e. If exiting through the Door takes you out of all areas being protected by the system.\r\n(Area Arming feature is not supported for all third party doors)" )]
        [IRCategory( "Door Configuration" )]
        public Area OutsideArea { get; set; }

        [ManyToOne( ColumnName = "InsideLocation_ID" )]
        [IRDisplayName( "Inside Location" )]
        [IRDescription( "Select the Location that is on the inside of the Door.\r\nLocations should be defined when user location tracking is desired." )]
        [IRCategory( "Door Configuration" )]
        public Location InsideLocation { get; set; }

        [ManyToOne( ColumnName = "OutsideLocation_ID" )]
        [IRDisplayName( "Outside Location" )]
        [IRDescription( "Select the Location that is on the outside of the Door.\r\nLocations should be defined when user location tracking is desired." )]
        [IRCategory( "Door Configuration" )]
        public Location OutsideLocation { get; set; }


        /// <summary>
        /// Raw storage behind UnlockTimeStandard, in 100-nanosecond ticks. For example, 5 seconds
        /// is stored as 50,000,000.
        /// </summary>
        [Column]
        public Int64 UnlockTimeStandardTicks { get; set; }


        [PersistedProperty( "UnlockTimeStandardTicks" )]
        [IRDisplayName( "Door Unlock Time" )]
        [IRDescription( "Determines how long the door lock auxiliary remains On when the Door is accessed.\r\nProgrammed in Hours, Minutes and Seconds up to a maximum of 18 Hrs, 12 Mins and 15 Seconds." )]
        [IRCategory( "Advanced Door Configuration" )]
        [TimeEditor( MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'" )]
        public TimeSpan UnlockTimeStandard
        {
            get
            {
                // FromTicks and Ticks are exact inverses, so a value round-trips through the
                // column without rounding.
                return TimeSpan.FromTicks( UnlockTimeStandardTicks );
            }
            set
            {
                UnlockTimeStandardTicks = value.Ticks;
            }
        }


        /// <summary>
        /// Raw tick storage behind UnlockTimeHandicapped, in the same units as
        /// UnlockTimeStandardTicks.
        /// </summary>
        [Column]
        public Int64 UnlockTimeHandicappedTicks { get; set; }


        [PersistedProperty( "UnlockTimeHandicappedTicks" )]
        [IRDisplayName( "Disability Unlock Time" )]
        [IRDescription( "Determines how long the door lock auxiliary remains On when the Door is accessed by Users that have the “Disability” option enabled.\r\nProgrammed in Hours, Minutes and Seconds up to a maximum of 18 Hrs, 12 Mins and 15 Seconds." )]
        [IRCategory( "Advanced Door Configuration" )]
        [TimeEditor( MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'" )]
        public TimeSpan UnlockTimeHandicapped
        {
            get
            {
                return TimeSpan.FromTicks( UnlockTimeHandicappedTicks );
            }
            set
            {
                UnlockTimeHandicappedTicks = value.Ticks;
            }
        }

        

        [ManyToOne( ColumnName = "FreeAccessTimePeriod_ID" )]
        [IRDisplayName( "Free Access" )]
        [IRDescription( "This door will be kept in the unlocked state whenever this time period is valid." )]
        [IRCategory( "Behaviour" )]
        public TimePeriod FreeAccessTimePeriod { get; set; }

        /// <summary>
        /// Persisted as the byte values of RenInputMode. The firmware attribute marks 25.0 as the
        /// version this setting requires.
        /// </summary>
        [Column]
        [IRDisplayName( "REN Input Mode" )]
        [IRDescription( "Determines the function of the REN Mode Input on the Door. \r\nNote: This mode does not control the mapped door aux in any way, and is only used for convenient state monitoring of the door if an appropriately wired (to local legislation) Break Glass unit is already controlling or releasing a door when it is activated." )]
        [IRCategory( "Door Configuration" )]
        [RequiredFirmwareVersion( "25.0" )]
        public RenInputMode RenMode { get; set; }


        public override string ToString()
        {
            // Returns a fixed prompt whatever the configuration holds, so any display that calls
            // ToString shows this text instead of the object's values.
            return "Edit Door Configuration...";
        }

        

        /// <summary>
        /// Each subclass states whether its doors support a dynamic unlock time.
        /// </summary>
        public abstract bool CanHaveDynamicUnlockTime { get; }
    }
}
