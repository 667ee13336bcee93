/*
 * Describes one intelligent reader module as an ORM-mapped entity. It is a LAN hardware module
 * that belongs to a controller, identifies itself to the entity layer as EntityType.FourDoorReader
 * and to the hardware layer as ModuleType.IntelligentReader, and holds up to eight reader
 * assignments. Each ReaderN property is a many-to-one association stored in a ReaderN_ID column
 * and marked as a composition, and its display name, category and description attributes feed the
 * editor. The properties only read and write fields, with no validation or change notification.
 * Consecutive properties share one numbered field pair: Reader1 and Reader2 use reader1Primary and
 * reader1Secondary, Reader3 and Reader4 use reader2Primary and reader2Secondary, and so on.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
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
    [IXLAVO.ORM.Mapping.Table]
    [TypeId(EntityType.FourDoorReader)]
    [EntityDisplayName("Intelligent Reader Module", "Intelligent Reader Modules")]
    public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        #region Contructors

        /// <summary>
        /// Creates a module attached to the given controller at the given module number. Both
        /// values go straight to the LANModuleBase constructor, and this constructor itself leaves
        /// every reader slot at its default of null.
        /// </summary>
        public IntelligentReaderModule(Controller controller, int number) : base(controller, number)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="IntelligentReaderModule"/> class.
        /// </summary>
        public IntelligentReaderModule()
            : base()
        {
        }

        #endregion
        
        #region Public Properties

        #region Overrides of HwModuleBase

        /// <summary>
        ///     Gets the type of the module.
        /// </summary>
        /// <returns>
        ///     <see cref="ModuleType" />
        /// </returns>
        public override ModuleType ModuleType
        {
            // The value is fixed for the type, so every instance reports IntelligentReader
            // whatever its controller or number.
            get
            {
                return ModuleType.IntelligentReader;
            }
        }

        #endregion

        #endregion

        #region Protected Properties

        #region Overrides of Entity

        /// <summary>
        ///     Gets a value indicating the type of the entity.
        /// </summary>
        /// <value>The type of the entity.</value>
        protected override EntityType EntityType
        {
            // Matches the TypeId attribute on the class, which also names FourDoorReader, so the
            // type id and this override describe the same kind of entity even though the module
            // type above is IntelligentReader.
            get
            {
                return EntityType.FourDoorReader;
            }
        }

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Reader references are stored as Primary/Secondary pairs per number, and the ReaderN
        /// properties below take two slots from each pair. A property's number is therefore not the
        /// field's number: Reader7 reads reader4Primary.
        /// </summary>
        private Reader reader1Primary;
        private Reader reader1Secondary;
        private Reader reader2Primary;
        private Reader reader2Secondary;
        private Reader reader3Primary;
        private Reader reader3Secondary;
        private Reader reader4Primary;
        private Reader reader4Secondary;
        private Reader reader5Primary;
        private Reader reader5Secondary;
        private Reader reader6Primary;
        private Reader reader6Secondary;
        private Reader reader7Primary;
        private Reader reader7Secondary;
        private Reader reader8Primary;
        private Reader reader8Secondary;
        /// <summary>
        /// Each door number has a Door field followed by its DoorHardwareOptions field, giving
        /// eight pairs in all.
        /// </summary>
        private Door door1;
        private DoorHardwareOptions door1HardwareOptions;
        private Door door2;
        private DoorHardwareOptions door2HardwareOptions;
        private Door door3;
        private DoorHardwareOptions door3HardwareOptions;
        private Door door4;
        private DoorHardwareOptions door4HardwareOptions;
        private Door door5;
        private DoorHardwareOptions door5HardwareOptions;
        private Door door6;
        private DoorHardwareOptions door6HardwareOptions;
        private Door door7;
        private DoorHardwareOptions door7HardwareOptions;
        private Door door8;
        private DoorHardwareOptions door8HardwareOptions;
        private bool flagAsw;
        private bool flagAsx;
        /// <summary>
        /// Eight lift car slots, with one field per slot number.
        /// </summary>
        private LiftCar LiftCarSlot1;
        private LiftCar LiftCarSlot2;
        private LiftCar LiftCarSlot3;
        private LiftCar LiftCarSlot4;
        private LiftCar LiftCarSlot5;
        private LiftCar LiftCarSlot6;
        private LiftCar LiftCarSlot7;
        private LiftCar LiftCarSlot8;
        /// <summary>
        /// Two values of the Reader.CacheTime type, which is nested in Reader.
        /// </summary>
        private Reader.CacheTime CacheTime1;
        private Reader.CacheTime CacheTime2;
        private bool Flag1;
        private bool Flag2;
        private bool Flag3;
        private bool Flag4;
        private bool Flag5;
        private bool Flag6;
        private bool Flag7;
        private bool Flag8;
        private bool Flag9;
        private bool Flag10;
        private bool Flag11;
        private bool Flag12;
        private bool Flag13;
        private bool Flag14;
        private bool Flag15;
        private bool Flag16;
        private bool Flag17;
        /// <summary>
        /// The long setting starts at zero and the line ending starts at its enum default until
        /// they are assigned.
        /// </summary>
        private EndOfLine LineEnding;
        private long NumericSetting;
        /// <summary>
        /// Two separate Rs232 fields, one for each serial port slot.
        /// </summary>
        private Rs232 SerialPort1;
        private Rs232 SerialPort2;
        private bool Flag18;
        private bool Flag19;
        /// <summary>
        /// OSDP encryption mode, held as an OSDPCryptMode value.
        /// </summary>
        private OSDPCryptMode CryptMode;
        private bool Flag20;
        private bool Flag21;
        private bool Flag22;
        private bool Flag23;
        private bool Flag24;
        private bool Flag25;
        private bool Flag26;
        private bool Flag27;
        private bool Flag28;
        private bool Flag29;
        private bool Flag30;
        private bool Flag31;
        private bool Flag32;
        private bool Flag33;
        private bool Flag34;
        private bool Flag35;
        private bool Flag36;
        private bool Flag37;
        private bool Flag38;
        private bool Flag39;

        #endregion
        
        #region Implementation of IDoorAccessModule

        /// <summary>
        /// Gets or sets the reader1.
        /// </summary>
        /// <value>The reader1.</value>
        [ManyToOne(ColumnName = "Reader1_ID")]
        [IRDisplayName("Reader 1")]
        [IRCategory("Readers")]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        [Composition]
        public Reader Reader1 
        { 
            get
            {
                // Reader 1 is the primary half of the first field pair.
                return this.reader1Primary;
            }
            set
            {
                // Assigning null clears the slot. Nothing here stops the same Reader from also
                // being placed in another slot.
                this.reader1Primary = value;
            }
        }

        /// <summary>
        /// Gets or sets the reader2.
        /// </summary>
        /// <value>The reader2.</value>
        [ManyToOne(ColumnName = "Reader2_ID")]
        [IRDisplayName("Reader 2")]
        [IRCategory("Readers")]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        [Composition]
        public Reader Reader2
        {
            get
            {
                // Reader 2 shares the first pair with Reader 1 and takes its secondary half.
                return this.reader1Secondary;
            }
            set
            {
                // Writing here never changes Reader 1, even though both use the reader1 pair.
                this.reader1Secondary = value;
            }
        }

        /// <summary>
        /// Gets or sets the reader3.
        /// </summary>
        /// <value>The reader3.</value>
        [ManyToOne(ColumnName = "Reader3_ID")]
        [IRDisplayName("Reader 3")]
        [IRCategory("Readers")]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        [Composition]
        public Reader Reader3
        {
            get
            {
                // Reader 3 opens the second pair. In general, Reader N uses pair (N + 1) / 2 with
                // integer division, taking the primary half when N is odd, so 3 gives pair 2
                // primary.
                return this.reader2Primary;
            }
            set
            {
                this.reader2Primary = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the reader4.
        /// </summary>
        /// <value>The reader4.</value>
        [ManyToOne(ColumnName = "Reader4_ID")]
        [IRDisplayName("Reader 4")]
        [IRCategory("Readers")]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        [Composition]
        public Reader Reader4
        {
            get
            {
                // Even-numbered readers take the secondary half, so 4 gives pair 2 secondary.
                return this.reader2Secondary;
            }
            set
            {
                this.reader2Secondary = value;
            }
        }

        /// <summary>
        /// Gets or sets the reader5.
        /// </summary>
        /// <value>The reader5.</value>
        [ManyToOne(ColumnName = "Reader5_ID")]
        [IRDisplayName("Reader 5")]
        [IRCategory("Readers")]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        [Composition]
        public Reader Reader5
        {
            get
            {
                // Reader 5 maps to pair 3 primary by the same rule: (5 + 1) / 2 = 3.
                return this.reader3Primary;
            }
            set
            {
                this.reader3Primary = value;
            }
        }

        /// <summary>
        /// Gets or sets the reader6.
        /// </summary>
        /// <value>The reader6.</value>
        [ManyToOne(ColumnName = "Reader6_ID")]
        [IRDisplayName("Reader 6")]
        [IRCategory("Readers")]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        [Composition]
        public Reader Reader6
        {
            get
            {
                // Reader 6 gives (6 + 1) / 2 = 3 with integer division, and since 6 is even it
                // uses the secondary half.
                return this.reader3Secondary;
            }
            set
            {
                this.reader3Secondary = value;
            }
        }

        /// <summary>
        /// Gets or sets the reader7.
        /// </summary>
        /// <value>The reader7.</value>
        [ManyToOne(ColumnName = "Reader7_ID")]
        [IRDisplayName("Reader 7")]
        [IRCategory("Readers")]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        [Composition]
        public Reader Reader7
        {
            get
            {
                // Reader 7 gives (7 + 1) / 2 = 4, and since 7 is odd it uses the primary half of
                // the fourth pair.
                return this.reader4Primary;
            }
            set
            {
                this.reader4Primary = value;
            }
        }

        /// <summary>
        /// Gets or sets the reader8.
        /// </summary>
        /// <value>The reader8.</value>
        [ManyToOne(ColumnName = "Reader8_ID")]
        [IRDisplayName("Reader 8")]
        [IRCategory("Readers")]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        [Composition]
        public Reader Reader8
        {
            get
            {
                // Reader 8 is the last slot and maps to pair 4 secondary. (8 + 1) / 2 truncates to
                // 4.
                return this.reader4Secondary;
            }
            set
            {
                // As with the other seven slots, the value is stored exactly as given, including
                // null.
                this.reader4Secondary = value;
            }
        }

        #endregion
    }
}
