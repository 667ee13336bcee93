/*
 * Holds the emulated controller's identity, connection settings and stored entity records, and
 * sends records flagged as dirty to a server in size-limited sub-packets. The constructor builds
 * one array of StructItem slots for each struct type the StructRegistry describes and creates the
 * ReviewController, and session calls such as BeginReview, QueueActionReview and StopReview are
 * passed straight to it. MarkRecordDirty files each SortedEntityRecord into a PacketRegistry per
 * entity type, MarkAllRecordsDirty flags the records and counts them in NumberOfDirtyRecords, and
 * SendDirtyRecords drains the flagged ones through SendRecordBatch to a PacketProcessor. The Find
 * methods search the same registries while holding each registry's SyncRoot lock. The formatting
 * helpers turn an ENTITY_T into a short display name built from a type abbreviation and
 * zero-padded numbers, and subclasses supply the model-specific counts, state refresh and packet
 * flushing through the abstract members.
 */
namespace Emulator
{
    using System;
    using IXLAVO.Integriti.WELLEVIO;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Threading;

    using IntegritiControllerEmulator;
    using IXLAVO.Logging;
    using IXLAVO.Skytunnel.Common;
    using IntegritiPlatformDefinitions = IXLAVO.Integriti.IntegritiPlatformDefinitions;

    /// <summary>
    /// The Integriti Controller.  This object maintains the status of the 'controller'
    /// and supplies methods for network communications to allow the panel to be used by
    /// other applications.
    /// </summary>
    public abstract class ControllerBase
    {
        #region Constants

        #region Entity abbreviations (should match Integriti Administration app)

        /// <summary>
        /// These readonly instance strings are read only by GetEntityAbbreviation, which maps each
        /// ENTITY_ENUM_T case to one of them; UnknownAbbreviation is its fallback for any type with
        /// no case. The pairing does not always follow the field name: Reader maps to
        /// RetryDestinationAbbreviation and Schedule maps to CardTechnologyAbbreviation. To change
        /// what a type prints as, check the switch as well as the field.
        /// </summary>
        readonly string UnknownAbbreviation = "??";
        readonly string UserAbbreviation = "U"; // User
        readonly string ZoneAbbreviation = "Z"; // Zone
        /// <summary>
        /// Holds the same text as LineModuleAbbreviation, so GetEntityAbbreviation returns "LM" for
        /// both Module and LModule.
        /// </summary>
        readonly string ModuleAbbreviation = "LM"; // Module
        readonly string DoorTypeAbbreviation = "DT"; // DoorType
        readonly string ModuleGroupAbbreviation = "MG"; // ModuleGroup
        readonly string PermissionGroupAbbreviation = "PG"; // PermissionGroups
        readonly string QualificationGroupAbbreviation = "QG"; // Qualification Groups
        readonly string FactMemberTemplateAbbreviation = "FT"; // Fact Member Template
        readonly string RetryDestinationAbbreviation = "RD"; // Retry Destination
        readonly string BadgeTemplateAbbreviation = "BT"; // Badge Template
        readonly string GraphicsElementAbbreviation = "GE"; // Graphics Element
        readonly string TimePeriodAbbreviation = "TP"; // Tperiod
        readonly string LineModuleAbbreviation = "LM"; // Line Module
        readonly string CardTechnologyAbbreviation = "SK"; // CardTechnology
        readonly string GlobalVariableAbbreviation = "GV"; // Global Variable
        readonly string AreaAbbreviation = "A"; // Area
        readonly string AreaListAbbreviation = "AL"; // Area List
        readonly string DoorAbbreviation = "D"; // Door
        readonly string DoorListAbbreviation = "DL"; // Door List
        readonly string FloorAbbreviation = "LF"; // Floor
        readonly string FloorListAbbreviation = "FL"; // Floor List
        readonly string LiftAbbreviation = "LC"; // Lift
        readonly string LiftListAbbreviation = "LL"; // Lift List
        readonly string AuxAbbreviation = "X"; // Aux
        readonly string AuxListAbbreviation = "XL"; // Aux List
        readonly string SirenAbbreviation = "S"; // Siren
        readonly string PanelActionAbbreviation = "PA"; // PanelAction
        readonly string InterlockAbbreviation = "IL"; // Interlock
        readonly string CountAbbreviation = "IC"; // Count
        readonly string ActionPresetAbbreviation = "PR"; // ActionPreset
        readonly string ActionTimerAbbreviation = "AT"; // ActionTimer
        readonly string TelephoneNumberAbbreviation = "TN"; // Telephone Number
        readonly string TelephoneListAbbreviation = "TL"; // Tel List
        readonly string PhoneIndexAbbreviation = "PI"; // Phone Index
        readonly string FatFilterAbbreviation = "FI"; // Fat Filter
        readonly string CardFormatAbbreviation = "CF"; // Card Format
        readonly string GlobalTimerAbbreviation = "GT"; // Gtimer
        readonly string InputActionAbbreviation = "IA"; // Input Action
        readonly string AirconAbbreviation = "AC"; // Aircon
        readonly string ConstantAbbreviation = "CN"; // Constant
        readonly string ModAssignAbbreviation = "MA"; // Mod Assign
        readonly string ProcedureAbbreviation = "CP"; // Procedure
        readonly string EolAbbreviation = "EL"; // Eol
        readonly string CTemplateAbbreviation = "TM"; // Ctemplate
        readonly string CTaskAbbreviation = "CT"; // Ctask
        readonly string QDevTypeAbbreviation = "QD"; // QdevType
        readonly string LTypeAbbreviation = "LT"; // Ltype
        readonly string QlTypeAbbreviation = "QL"; // QltypeType
        readonly string HolidayTypeAbbreviation = "HY"; // Holiday type
        readonly string DnsDestinationAbbreviation = "DS"; // Dns Destination
        readonly string ForeignEntityAbbreviation = "FE"; // Foreign Entity
        readonly string CustomEntityAbbreviation = "CE"; // Custom Entity
        readonly string FatFileAbbreviation = "FF"; // Fat File
        readonly string LGroupAbbreviation = "LG"; // LGroup
        readonly string OfflineEntriesControlAbbreviation = "OL"; // OfflineEntriesControl
        readonly string ApartmentAbbreviation = "AP"; // Apartment
        readonly string UserQualificationAbbreviation = "UQ"; // User Qualification
        readonly string LocationAbbreviation = "L"; // Location
        readonly string AuxAlogAbbreviation = "AA"; // AuxAlog
        readonly string ClassAbbreviation = "CL"; // Class
        readonly string AccessLockerAbbreviation = "LK"; // Access Locker
        readonly string LockerBankAbbreviation = "LB"; // Locker Bank

        #endregion //Entity abbreviations

        #endregion //Constants

        /// <summary>
        /// The Port numberto use when connecting to the server
        /// </summary>
        private int port = 4711;

        /// <summary>
        /// The system address of the remote server
        /// </summary>
        private IPAddress serverAddress = IPAddress.Parse("127.0.0.0");

        /// <summary>
        /// The serial number to use in the 'Hello' packet
        /// </summary>
        private string serialNumber;

        /// <summary>
        /// The version to use in the 'Hello' packet
        /// </summary>
        private string version;

        /// <summary>
        /// Whether encryption is enabled
        /// </summary>
        private bool encryptionEnabled = true;

        /// <summary>
        /// The path to the skyTunnel.exe executable file
        /// </summary>
        private string skyTunnelPath;

        /// <summary>
        /// A switch to determine whether the connection is via the SkyTunnel
        /// </summary>
        private bool useSkyTunnel;

        /// <summary>
        /// The database version this controller is at.
        /// </summary>
        private uint dbVersion = 1;

        /// <summary>
        /// A counter of the number door access
        /// </summary>
        private int numberOfDoorAccessPerHour;

        /// <summary>
        /// A counter of the number input events
        /// </summary>
        private int numberOfInputEventsPerHour;

        /// <summary>
        /// Type of the model.
        /// </summary>
        private IntegritiPlatformDefinitions.DET_MODEL_T controllerModel;

        /// <summary>
        /// Type of the family.
        /// </summary>
        private IntegritiPlatformDefinitions.DET_FAMILY_T controllerFamily;

        /// <summary>
        /// Whether synchronisation is disabled
        /// </summary>
        private bool doNotSync = false;

        /// <summary>
        /// The encryption object
        /// </summary>
        private PanelCipher cryptProvider = null;

        /// <summary>
        /// The storage directory for records pulled from the server.
        /// </summary>
        private StructRegistry directory;

        /// <summary>
        /// The protocol version
        /// </summary>
        private uint protocolVersion = 1u;

        /// <summary>
        /// The controller guid
        /// </summary>
        private Guid controllerGuid = Guid.Empty;

        /// <summary>
        /// The session handler collection object.
        /// </summary>
        protected ReviewController Sessions;

        /// <summary>
        /// The synchronisation data
        /// </summary>
        protected SyncBase Data;

        /// <summary>
        /// Doors are an extension of the 'Directory'
        /// </summary>
        protected EntityRegistry Records;

        /// <summary>
        /// The lock
        /// </summary>
        private readonly object syncLock = new object();

        /// <summary>
        /// A collection of databases which simulate structure data in a controller model.
        /// </summary>
        private readonly ConcurrentDictionary<IntegritiPlatformDefinitions.STRUCT_TYPE_T, StructItem[]> structItems = new ConcurrentDictionary<IntegritiPlatformDefinitions.STRUCT_TYPE_T, StructItem[]>();

        /// <summary>
        /// The collection of 'entities' which can be synchronized with a server (non-structure)
        /// </summary>
        private ConcurrentDictionary<IntegritiPlatformDefinitions.ENTITY_ENUM_T, PacketRegistry> registries = new ConcurrentDictionary<IntegritiPlatformDefinitions.ENTITY_ENUM_T, PacketRegistry>();

        #region Abstract members

        /// <summary>
        /// The abstract members are the model-specific part: each concrete controller supplies its
        /// counts, code byte, aux typing, state refresh, state generator and packet flushing. None
        /// of them is called from this class, so their behaviour is set entirely by the subclass.
        /// </summary>
        public abstract int NumberInputsInArea { get; internal set; }

        public abstract int NumberOfDoors { get; set; }

        public abstract int NumberOfAreas { get; }

        public abstract int NumberOfZones { get; }

        public abstract int NumberOfSchedules { get; }

        public abstract int NumberOfUsers { get; set; }

        public abstract byte ControllerCode { get; }

        /// <summary>
        /// Follows the Try pattern: the bool result says whether an aux type was found for the
        /// entity, and the type is passed out through aux; read aux only when the result is true.
        /// </summary>
        public abstract bool TryGetAuxType(IntegritiPlatformDefinitions.ENTITY_T entity, out IntegritiPlatformDefinitions.AUX_T aux);

        public abstract void RefreshState();

        public abstract StateGenerator CreateStateGenerator();

        public abstract void FlushPackets(PacketProcessor processor, bool force);

        #endregion //Abstract members

        #region Controller Properties

        /// <summary>
        /// The <see cref="SerialNumber" /> of the controller
        /// </summary>
        public string SerialNumber
        {
            get { return this.serialNumber; }
            // Set only by the constructor. GetShortSerial reads it and throws unless it is at
            // least five characters long.
            private set { this.serialNumber = value; }
        }

        /// <summary>
        /// Gets the version (system type).
        /// </summary>
        /// <value>The version. </value>
        public string Version
        {
            get { return this.version; }
            private set { this.version = value; }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port
        {
            // The default of 4711 comes from the field initialiser. This class only stores the
            // port and never opens a connection with it.
            get { return this.port; }
            set { this.port = value; }
        }

        /// <summary>
        /// Gets or sets the server address.
        /// </summary>
        /// <value>The address.</value>
        public IPAddress ServerAddress
        {
            // Only stored here; nothing in this class reads the address back to connect.
            get { return this.serverAddress; }
            set { this.serverAddress = value; }
        }

        /// <summary>
        /// Gets or sets the SkyTunnel path.
        /// </summary>
        /// <value>The SkyTunnel path.</value>
        public string SkyTunnelPath
        {
            // Only stored here, together with UseSkyTunnel below; no code in this class starts the
            // executable or tests the switch.
            get { return this.skyTunnelPath; }
            set { this.skyTunnelPath = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use SkyTunnel].
        /// </summary>
        /// <value><c>true</c> if [use SkyTunnel]; otherwise, <c>false</c>.</value>
        public bool UseSkyTunnel
        {
            get { return this.useSkyTunnel; }
            set { this.useSkyTunnel = value; }
        }

        /// <summary>
        /// Gets or sets the type of the model.
        /// </summary>
        /// <value>The type of the model.</value>
        public IntegritiPlatformDefinitions.DET_MODEL_T ControllerModel
        {
            get { return this.controllerModel; }
            set { this.controllerModel = value; }
        }

        /// <summary>
        /// Gets or sets the type of the family.
        /// </summary>
        /// <value>The type of the family.</value>
        public IntegritiPlatformDefinitions.DET_FAMILY_T ControllerFamily
        {
            get { return this.controllerFamily; }
            set { this.controllerFamily = value; }
        }

        /// <summary>
        /// Gets the directory in which to place downloaded records
        /// </summary>
        public StructRegistry Directory
        {
            // Set once by the constructor, before InitialiseStructItems runs, because that method
            // reads it. With no public setter, the struct item arrays always match the registry
            // passed in at construction.
            get { return this.directory; }
            private set { this.directory = value; }
        }

        /// <summary>
        /// The database version this controller is at.
        /// </summary>
        public uint Dbversion
        {
            // Starts at 1, from both the field initialiser and the constructor. SendDirtyRecords
            // overwrites it with the remaining dirty-record count after each batch and after each
            // registry, so during and after a sync it follows NumberOfDirtyRecords.
            get { return this.dbVersion; }
            set { this.dbVersion = value; }
        }

        /// <summary>
        /// Gets or sets the provisioned unit id.
        /// </summary>
        /// <value>The provisioned unit id.</value>
        public Guid ControllerGuid
        {
            get { return this.controllerGuid; }
            set { this.controllerGuid = value; }
        }

        #region Used to send console debugging information

        public int NumberOfDoorAccessPerHour
        {
            // Plain counters with no logic in this class; they change only through these setters.
            get { return this.numberOfDoorAccessPerHour; }
            set { this.numberOfDoorAccessPerHour = value; }
        }

        public int NumberOfInputEventsPerHour
        {
            get { return this.numberOfInputEventsPerHour; }
            set { this.numberOfInputEventsPerHour = value; }
        }
        #endregion //Used to zend console debugging information

        /// <summary>
        /// Gets or sets whether encryption is enabled.
        /// </summary>
        public bool EncryptionEnabled
        {
            // Only stored here; GetCryptoContext does not read it and builds a cipher whenever it
            // is called.
            get { return this.encryptionEnabled; }
            set { this.encryptionEnabled = value; }
        }

        /// <summary>
        /// Gets or sets whether synchronisation is disabled.
        /// </summary>
        public bool DoNotSync
        {
            // Only stored here; neither MarkRecordDirty nor SendDirtyRecords reads it.
            get { return this.doNotSync; }
            set { this.doNotSync = value; }
        }

        /// <summary>
        /// Gets or sets the protocol version.
        /// </summary>
        /// <value>The protocol version.</value>
        public uint ProtocolVersion
        {
            get { return this.protocolVersion; }
            set { this.protocolVersion = value; }
        }

        /// <summary>
        /// Gets or sets the number of dirty records to send to Integriti server
        /// </summary>
        public uint NumberOfDirtyRecords
        {
            // MarkAllRecordsDirty raises this count once for each record it visits, and
            // SendDirtyRecords lowers it once for each flagged record it queues. SendDirtyRecords
            // also uses the value modulo 50 to decide when to send a batch. The count is unsigned,
            // so it has to stay in step with the flagged records: a decrement at zero wraps to
            // uint.MaxValue.
            get { return this.numberOfDirtyRecords; }
            set { this.numberOfDirtyRecords = value; }
        }

        /// <summary>
        /// A single count shared by every entity type's registry. Because it is not kept per
        /// registry, batch boundaries in SendDirtyRecords depend on the total still dirty across
        /// all types.
        /// </summary>
        uint numberOfDirtyRecords = 0;

        public int RecordCount
        {
            // Reads InputCount from Records, so it counts inputs only. It throws
            // NullReferenceException while Records is still null.
            get { return Records.InputCount; }
        }
        #endregion //Controller Properties

        #region Constructors

        /// <summary>
        /// Order matters here. Directory must be assigned before InitialiseStructItems, which reads
        /// it to size the struct item arrays, and a null directory makes that call throw. Sessions
        /// receives this controller, so the review object can call back into it. Records and Data
        /// are not assigned in this constructor, so every member that uses Records depends on a
        /// subclass setting it first.
        /// </summary>
        public ControllerBase(string serialNumber, string version, StructRegistry directory)
        {
            SerialNumber = serialNumber;
            Version = version;
            Directory = directory;

            InitialiseStructItems();

            Dbversion = 1;

            Sessions = new ReviewController(this);

            NumberOfDirtyRecords = 0;
        }
        #endregion //Constructors

        #region Remote Comms methods

        /// <summary>
        /// Called to create encryption object
        /// </summary>
        /// <returns></returns>
        public PanelCipher GetCryptoContext(IntegritiPlatformDefinitions.WELLEVIO_CRYPT_TYPES_T cryptType)
        {
            // The lock ensures the cipher is created only once when several callers ask at the
            // same time, and the first caller's cryptType decides its type. A later call with a
            // different cryptType only logs an error and still receives the existing cipher. Every
            // caller therefore shares one PanelCipher whose type never changes for the life of the
            // controller.
            lock (syncLock)
            {
                if (cryptProvider == null)
                    cryptProvider = new PanelCipher(cryptType);

                if (cryptProvider.CryptType != cryptType)
                    IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Error, "Different encryption types: {0}, {1}", cryptProvider.CryptType.ToString(), cryptType.ToString());
            }
            return cryptProvider;
        }



        /// <summary>
        /// Gets the serial number without its third to fifth characters.
        /// </summary>
        /// <returns>The short serial number.</returns>
        public string GetShortSerial()
        {
            // Keeps the characters at indexes 0 and 1 plus everything from index 5 on, dropping
            // indexes 2 to 4. For a serial "AB123CD" the result is "AB" + "CD" = "ABCD". A serial
            // shorter than five characters makes Substring throw ArgumentOutOfRangeException, and
            // a null serial throws NullReferenceException.
            return SerialNumber.Substring(0,2) + SerialNumber.Substring(5);
        }
        #endregion //Remote Comms methods

        /// <summary>
        /// Picks the user to move through a door next.
        /// </summary>
        public UserEntry SelectUser(bool preferUnused)
        {
            // Delegates to Records and passes preferUnused on unchanged, so the choice of user is
            // made by EntityRegistry. Like the other wrappers around Records in this class, it
            // throws if Records is null.
            return Records.SelectUser(preferUnused);
        }

        /// <summary>
        /// Picks the door the user passes through, and whether the user enters.
        /// </summary>
        public DoorEntry SelectDoor(UserEntry user, out bool entering)
        {
            return Records.SelectDoor(user, out entering);
        }
        
        /// <summary>
        /// Builds one array for each struct type the Directory describes. Types for which
        /// GetDescriptor returns null get no entry, so structItems has no key for them. Each array
        /// has RecordCount slots made by StructItem.CreateStructItem, and Index counts from 1: a
        /// RecordCount of 3 gives items with Index 1, 2 and 3 at array positions 0, 1 and 2. A
        /// RecordCount of 0 stores an empty array.
        /// </summary>
        private void InitialiseStructItems()
        {
            foreach (IntegritiPlatformDefinitions.STRUCT_TYPE_T structType in Enum.GetValues(typeof(IntegritiPlatformDefinitions.STRUCT_TYPE_T)))
            {
                DirectoryRecord definition = this.Directory.GetDescriptor(structType);
                if (definition != null)
                {
                    StructItem[] items = new StructItem[definition.RecordCount];
                    for (int i = 0; i < definition.RecordCount; i++)
                    {
                        StructItem item = StructItem.CreateStructItem(structType);
                        item.Index = i + 1;
                        items[i] = item;
                    }
                    structItems[structType] = items;
                }
            }
        }

        /// <summary>
        /// Gets an area entry from the records.
        /// </summary>
        /// <returns>The area entry.</returns>
        internal AreaEntry GetRecordEntries()
        {
            // Returns a single AreaEntry chosen by Records.SelectArea.
            return Records.SelectArea();
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <returns>Directory Item</returns>
        internal InputEntry GetEntityItems(AreaEntry area)
        {
            // Returns one input of the area, chosen by Records.SelectInput; GetEntityItemList
            // returns all of them instead.
            return Records.SelectInput(area);
        }

        /// <summary>
        /// Gets the inputs of an area.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <returns>List of inputs.</returns>
        internal List<InputEntry> GetEntityItemList(AreaEntry area)
        {
            return Records.GetInputs(area);
        }

        /// <summary>
        /// Gets the areas of an entity.
        /// </summary>
        /// <returns>List of areas</returns>
        internal List<AreaEntry> FindEntities(IntegritiPlatformDefinitions.ENTITY_T entity)
        {

            // Returns the areas Records.GetAreas links to the entity; the registries are not
            // searched.
            return Records.GetAreas(entity);
        }

        /// <summary>
        /// Files the record into the PacketRegistry for its entity type, creating that registry the
        /// first time the type is seen. User, Input and Aux records are also indexed in Packets by
        /// module type and sort key. FindUserEntity, FindEntityByModule, FindAuxEntity,
        /// FindInputByAddress and FindAuxByAddress search that index, so records of other types are
        /// reachable only through linear scans of Entries. This method does not set IsFlagged and
        /// does not change NumberOfDirtyRecords.
        /// </summary>
        public void MarkRecordDirty(SortedEntityRecord record)
        {
            if (!this.registries.ContainsKey(record.Entity.Info.EntityType))
                this.registries[record.Entity.Info.EntityType] = new PacketRegistry();
            lock (this.registries[record.Entity.Info.EntityType].SyncRoot)
            {// this is a databse write, so should remove the record if exists to avoid unwanted cases, and insert.
                // Removing before adding means a record already in Entries is replaced rather than
                // stored twice, and the new copy goes to the end of the collection.
                this.registries[record.Entity.Info.EntityType].Entries.Remove(record);
                this.registries[record.Entity.Info.EntityType].Entries.Add(record);
                switch (record.Entity.Info.EntityType)
                {
                    case IntegritiPlatformDefinitions.ENTITY_ENUM_T.User:
                    case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Input:
                    case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Aux:
                        // A later record with the same module type and sort key overwrites the
                        // earlier one here, so each key maps to the record marked last.
                        this.registries[record.Entity.Info.EntityType].Packets[new PacketRegistry.PacketKey(record.GetModuleType(), record.GetSortKey())] = record;
                        break;
                }
            }
        }

        public void Handle_ZoneAction(PacketProcessor processor, ActionCommand actionEvent)
        {
            // Null-conditional call: if Sessions is null, the action is dropped silently. The
            // constructor creates Sessions, so this only matters if a subclass clears it.
            Sessions?.QueueActionReview(processor, actionEvent);
        }

        public void Directory_NewData(PacketProcessor processor, bool force = false)
        {
            // Starts a review through Sessions on the given processor; force is forwarded
            // unchanged.
            this.Sessions?.BeginReview(processor, force);
        }

        public void SendSyncState(PacketProcessor processor, bool complete)
        {
            // Forwards complete to SendReviewPackets unchanged; this class adds no logic.
            this.Sessions?.SendReviewPackets(processor, complete);
        }

        public void ResetAllSessions()
        {
            // Stops the review first (Disconnect) and then state processing (VerifyConnection,
            // which here only calls StopStateProcessing), so both session activities end.
            Disconnect();
            VerifyConnection();
        }

        public void Disconnect()
        {
            Sessions?.StopReview();
        }

        public void Directory_Request(PacketProcessor processor)
        {
            // Hands the processor to Sessions.ProcessState; no state is read or kept here.
            this.Sessions?.ProcessState(processor);
        }

        public void VerifyConnection()
        {
            this.Sessions?.StopStateProcessing();
        }

        /// <summary>
        /// Marks controller's records as dirty.
        /// </summary>
        /// <summary>
        /// Whether the server may download files to this controller; a download with pellets turns it off.
        /// </summary>
        public bool AllowFileDownload { get; set; } = true;

        /// <summary>
        /// The review sequence the server asked the next print (review) to start from.
        /// </summary>
        public uint next_print_sequence;

        /// <summary>
        /// A connection that went idle leaves the connected controllers: its review and state sessions stop.
        /// </summary>
        public void RemoveFromConnectedList()
        {
            // Does the same as ResetAllSessions: stops the review and then state processing. No
            // list of connections is kept in this class.
            ResetAllSessions();
        }

        /// <summary>
        /// Flags every record in every registry and raises NumberOfDirtyRecords once per record
        /// visited, so the next SendDirtyRecords sends the whole store. A record that was already
        /// flagged is counted again; calling this twice before a send leaves the counter above the
        /// number of flagged records. Each registry is locked only while its own records are
        /// flagged. ConcurrentDictionary.Keys is a snapshot, so a registry that MarkRecordDirty
        /// adds during the loop is not visited.
        /// </summary>
        public void MarkAllRecordsDirty()
        {
            foreach (IntegritiPlatformDefinitions.ENTITY_ENUM_T entityType in this.registries.Keys)
            {
                PacketRegistry registry = this.registries[entityType];
                lock (registry.SyncRoot)
                {
                    foreach (SortedEntityRecord record in registry.Entries)
                    {
                        record.IsFlagged = true;
                        NumberOfDirtyRecords++;
                    }
                }
            }
        }

        public void SendDirtyRecordsUntyped(object state)
        {
            // Matches the object-state callback shape used by thread-pool and timer APIs. A state
            // that is not a PacketProcessor becomes null through the as cast and is passed on as
            // null.
            SendDirtyRecords(state as PacketProcessor);
        }

        /// <summary>
        /// Walks each entity type's registry in turn, packs its flagged records into
        /// WELLEVIO_NORLE_FDATA_T entries, clears their flags and counts them off
        /// NumberOfDirtyRecords. A batch is sent whenever the shared counter reaches a multiple of
        /// 50 while the batch holds something. Whatever remains is sent after that registry's loop,
        /// so a batch never mixes entity types.
        /// </summary>
        public void SendDirtyRecords(PacketProcessor processor)
        {
            foreach (IntegritiPlatformDefinitions.ENTITY_ENUM_T entityType in this.registries.Keys)
            {
                PacketRegistry registry = this.registries[entityType];
                List<IntegritiPlatformDefinitions.WELLEVIO_NORLE_FDATA_T> batch = new List<IntegritiPlatformDefinitions.WELLEVIO_NORLE_FDATA_T>();
                int batchSize = 0;
                // The lock stays held for the whole loop, including the SendRecordBatch calls and
                // their 1 ms sleeps. MarkRecordDirty and the Find methods for this entity type
                // wait until the loop ends.
                lock (registry.SyncRoot)
                {
                    foreach (SortedEntityRecord record in registry.Entries)
                    {
                        if (record.IsFlagged)
                        {
                            IntegritiPlatformDefinitions.WELLEVIO_NORLE_FDATA_T entry = new IntegritiPlatformDefinitions.WELLEVIO_NORLE_FDATA_T();
                            entry.m_entity = record.Entity.Info.EntityData;
                            entry.Update_m_data(record.Entity.RecordData);
                            // An entry's size is the record data length plus 8 bytes, stored as a
                            // ushort; for example, 40 bytes of data give an m_entry_size of 48.
                            // SendRecordBatch copies exactly this many bytes from the serialised
                            // entry, so the value sets how much of each entry goes on the wire.
                            entry.m_entry_size = (ushort)(8 + record.Entity.RecordData.Length);
                            // batchSize is the sum of the entry sizes in the batch;
                            // SendRecordBatch uses it as the buffer length.
                            batchSize += entry.m_entry_size;
                            batch.Add(entry);
                            // The flag and the counter change when the entry is queued, not when
                            // its batch is sent.
                            record.IsFlagged = false;
                            NumberOfDirtyRecords--;
                        }
                        // The test uses the global remaining count, not the batch length. For
                        // example, with 120 flagged records in one registry the counter falls 119,
                        // 118, and so on. It first reaches 100 after 20 records, so a batch of 20
                        // goes out, then 50 more go out at 50 and the last 50 at 0. The check also
                        // runs after unflagged records, and batch.Count != 0 prevents an empty
                        // send when the counter already sits on a multiple of 50.
                        if (NumberOfDirtyRecords % 50 == 0 && batch.Count != 0)
                        {
                            SendRecordBatch(batch, batchSize, processor);
                            // After each send, Dbversion is set to the number of dirty records
                            // still left; in the example above it reads 100, then 50, then 0.
                            Dbversion = NumberOfDirtyRecords;
                            batch = new List<IntegritiPlatformDefinitions.WELLEVIO_NORLE_FDATA_T>();
                            batchSize = 0;
                            System.Threading.Thread.Sleep(1);// added to avoid packets dropping  when entity records being loaded.
                        }
                    }
                }
                // Sends the records that did not reach a multiple of 50. This runs after the
                // registry lock has been released.
                if (batch.Count != 0)
                {
                    SendRecordBatch(batch, batchSize, processor);
                }
                // Runs for every registry, including registries with nothing flagged, so after the
                // last registry Dbversion equals NumberOfDirtyRecords.
                Dbversion = NumberOfDirtyRecords;
            }
        }

        /// <summary>
        /// Splits the list into sub-packets of whole records and sends each one on the FLAT channel
        /// as a DOWNLOAD command. Each pass of the outer loop starts at the first record not yet
        /// sent, fills a new buffer, pads it and stamps it with the next FLAT sequence number. An
        /// empty list sends nothing.
        /// </summary>
        protected void SendRecordBatch(List<IntegritiPlatformDefinitions.WELLEVIO_NORLE_FDATA_T> records, int totalSize, PacketProcessor processor)
        {
            if (records.Count != 0)
            {
                int i = 0;
                while (i < records.Count)
                {
                    // The buffer is sized for the whole batch on each pass, which is always enough
                    // for the part a single pass copies.
                    byte[] buffer = new byte[totalSize];
                    int length = 0;
                    for (; i < records.Count; i++)
                    {
                        IntegritiPlatformDefinitions.WELLEVIO_NORLE_FDATA_T record = records[i];
                        // Each sub-packet carries at most 1008 bytes of records. A record that
                        // would push the total past that is left for the next pass of the outer
                        // loop, so the records stay whole and keep their order. A single record
                        // larger than 1008 bytes is taken on its own, so the loop still moves on;
                        // an entry holds at most 1008 bytes, so its copy below throws.
                        if (length != 0 && 1008 < length + record.m_entry_size)// if records to be copied are higher than max size, we should split then.
                            break;
                        // ToBytes gives the struct's byte layout, and only its first m_entry_size
                        // bytes are copied, so the unused tail of the entry's data area is not
                        // sent.
                        Array.Copy(IntegritiPlatformDefinitions.CommonCodebase.ToBytes(record), 0, buffer, length, record.m_entry_size);
                        length += record.m_entry_size;
                    }
                    // Rounds up to a multiple of 16, leaving room past the records. Length 100
                    // gives ((103 / 16) + 1) * 16 = 7 * 16 = 112, and length 13 gives 32. The
                    // result is always at least length + 4, so data[length] below is in range.
                    byte[] data = new byte[((length + 3) / 16 + 1) * 16];
                    for (int j = 0; j < data.Length; j++)
                        data[j] = 0;
                    Array.Copy(buffer, 0, data, 0, length);
                    // Marks the end of the records with 0x80. The zero fill above makes every
                    // padding byte after it zero up to the 16-byte boundary.
                    data[length] = 0x80;

                    IntegritiPlatformDefinitions.WELLEVIO_SUBPKT_T subPacket = new IntegritiPlatformDefinitions.WELLEVIO_SUBPKT_T();
                    subPacket.m_sub_hdr.m_channel = IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T.FLAT;
                    subPacket.m_sub_hdr.m_command = IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.DOWNLOAD;
                    subPacket.Update_m_data(data);
                    // Pre-increment: the processor's FLAT counter is advanced first, so each
                    // sub-packet gets the next number and the stored counter holds the last number
                    // sent from here.
                    subPacket.m_sub_hdr.m_sequence = ++processor.channel_sequences_put[(int)IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T.FLAT];
                    // m_size counts the header plus the record bytes, but not the 0x80 marker or
                    // the padding. With 100 bytes of records, m_size is the header size plus 100,
                    // while the data array is 112 bytes.
                    subPacket.m_sub_hdr.m_size = (ushort)(Marshal.SizeOf(typeof(IntegritiPlatformDefinitions.WELLEVIO_SUBPKT_HDR_T)) + length);
                    processor.SendSubPkt(subPacket);
                }
            }
        }

        /// <summary>
        /// Gets the entity of the given type with the given number.
        /// </summary>
        /// <param name="entityType"></param>
        /// <param name="number"></param>
        /// <returns>The entity value, a default entity if not found.</returns>
        public IntegritiPlatformDefinitions.ENTITY_T FindEntityByNumber(IntegritiPlatformDefinitions.ENTITY_ENUM_T entityType, int number)
        {
            // Scans Entries in stored order and takes the first record whose ItemNumber equals
            // number; the anonymous filter only carries number into the lambda. With no registry
            // for the type or no match, the default ENTITY_T is returned, so a miss looks like an
            // entity whose fields are all default. The EntityType check means a record whose info
            // reports another type is not returned.
            var filter = new { number };
            var result = new IntegritiPlatformDefinitions.ENTITY_T();
            if (this.registries.TryGetValue(entityType, out var registry))
            {
                lock (registry.SyncRoot)
                {
                    SortedEntityRecord match = registry.Entries.FirstOrDefault(entry => entry.Entity.Info.ItemNumber == filter.number);
                    if (null != match)
                    {
                        if (match.Entity.Info.EntityType== entityType)
                            result = match.Entity.Info.EntityData;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Gets the input entity which matches the module type and numbers.
        /// </summary>
        /// <param name="moduleType"></param>
        /// <param name="moduleNumber"></param>
        /// <param name="number"></param>
        /// <returns>The entity value, a default entity if not found.</returns>
        public IntegritiPlatformDefinitions.ENTITY_T FindEntityByModule(IntegritiPlatformDefinitions.MOD_TYPES_T moduleType, byte moduleNumber, byte number)
        {
            // Looks only in the Input registry's Packets index. The key is the module type plus
            // the product of the module number and the input number; for example, module 2 with
            // input 5 looks up sort key 10. A hit needs a record whose GetSortKey gave that value
            // when MarkRecordDirty filed it; a miss returns the default ENTITY_T.
            IntegritiPlatformDefinitions.ENTITY_T result = new IntegritiPlatformDefinitions.ENTITY_T();
            if(this.registries.TryGetValue(IntegritiPlatformDefinitions.ENTITY_ENUM_T.Input, out var registry))
            {
                lock(registry.SyncRoot)
                {
                    if (registry.Packets.TryGetValue((new PacketRegistry.PacketKey((byte)moduleType, (uint)moduleNumber * number)), out var record))
                        result = record.Entity.Info.EntityData;
                }
            }
            return result;
        }
        /// <summary>
        /// Unlike FindEntityByModule, this asks Records for the InputEntry instead of searching the
        /// registries.
        /// </summary>
        public InputEntry GetEntityRecord(IntegritiPlatformDefinitions.MOD_TYPES_T moduleType, byte moduleNumber, byte number)
        {
            return Records.FindInput(moduleType, moduleNumber, number);
        }

        /// <summary>
        /// Gets the area with the given number.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>Directory Item</returns>
        public AreaEntry GetRecordByIndex(int number)
        {
            // Looks the area up through Records.FindAreaByNumber, not through the registries.
            return Records.FindAreaByNumber(number);
        }

        /// <summary>
        /// Gets the aux entity which matches the module type and numbers.
        /// </summary>
        /// <param name="moduleType"></param>
        /// <param name="moduleNumber"></param>
        /// <param name="auxNumber">The aux number.</param>
        /// <returns>The entity value, a default entity if not found.</returns>
        public IntegritiPlatformDefinitions.ENTITY_T FindAuxEntity(IntegritiPlatformDefinitions.MOD_TYPES_T moduleType, byte moduleNumber, byte auxNumber)
        {
            // Uses the same key rule as FindEntityByModule, but in the Aux registry: module number
            // times aux number, so module 3 with aux 4 gives sort key 12. A miss returns the
            // default ENTITY_T.
            IntegritiPlatformDefinitions.ENTITY_T result = new IntegritiPlatformDefinitions.ENTITY_T();
            if(this.registries.TryGetValue(IntegritiPlatformDefinitions.ENTITY_ENUM_T.Aux, out var registry))
            {
                lock(registry.SyncRoot)
                {
                    if (registry.Packets.TryGetValue((new PacketRegistry.PacketKey((byte)moduleType, (uint)moduleNumber * auxNumber)), out var record))
                        result = record.Entity.Info.EntityData;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the entity descriptor of the given type with the given number.
        /// </summary>
        /// <param name="entityType"></param>
        /// <param name="number"></param>
        /// <returns>The descriptor, a new descriptor if not found.</returns>
        public EntityLookup.EntityDescriptor FindEntityDescriptor(IntegritiPlatformDefinitions.ENTITY_ENUM_T entityType, int number)
        {
            // Does the same linear first-match scan as FindEntityByNumber but returns the whole
            // EntityDescriptor. A miss gives a newly constructed descriptor, not null, so a null
            // check cannot detect it.
            var filter = new {number};

            EntityLookup.EntityDescriptor descriptor = new EntityLookup.EntityDescriptor();
            if (this.registries.TryGetValue(entityType, out var registry))
            {
                lock (registry.SyncRoot)
                {
                    SortedEntityRecord match = registry.Entries.FirstOrDefault(entry => entry.Entity.Info.ItemNumber == filter.number);
                    if (null != match)
                    {
                        if (match.Entity.Info.EntityType== entityType)
                            descriptor = match.Entity;
                    }
                }
            }
            return descriptor;
        }

        /// <summary>
        /// Gets the user with the given user number.
        /// </summary>
        /// <param name="number"></param>
        /// <returns>The user descriptor, a new descriptor if not found.</returns>
        public EntityLookup.EntityDescriptor FindUserEntity(uint number)
        {
            // Searches the User registry's Packets index with module type 0 and the user number as
            // sort key. It finds a user only if the record's GetModuleType returned 0 and its
            // GetSortKey equalled that number when MarkRecordDirty filed it. A miss returns a new
            // descriptor.
            var user = new EntityLookup.EntityDescriptor();
            if (this.registries.TryGetValue(IntegritiPlatformDefinitions.ENTITY_ENUM_T.User, out var registry))
            {
                lock (registry.SyncRoot)
                {
                    if (registry.Packets.TryGetValue((new PacketRegistry.PacketKey(0x00, number)), out var record))
                        user = record.Entity;
                }
            }
            return user;
        }

        /// <summary>
        /// Gets the module with the given module type and module number.
        /// </summary>
        /// <param name="moduleType">MOD_TYPE_T</param>
        /// <param name="number">module num</param>
        /// <returns></returns>
        public EntityLookup.EntityDescriptor FindInputEntity(IntegritiPlatformDefinitions.MOD_TYPES_T moduleType, int number)
        {
            // Searches the Module registry's Entries linearly for the first record with this
            // module type and module number. Packets is not used because MarkRecordDirty indexes
            // only User, Input and Aux records there. A miss returns a new descriptor.
            var filter = new {moduleType, number};

            EntityLookup.EntityDescriptor module = new EntityLookup.EntityDescriptor();
            if (this.registries.TryGetValue(IntegritiPlatformDefinitions.ENTITY_ENUM_T.Module, out var registry))
            {
                lock (registry.SyncRoot)
                {
                    SortedEntityRecord match = registry.Entries.FirstOrDefault(entry => entry.Entity.Info.ModuleType == filter.moduleType && entry.Entity.Info.ModuleNumber == filter.number);
                    if (null != match)
                    {
                        if (match.Entity.Info.EntityType == IntegritiPlatformDefinitions.ENTITY_ENUM_T.Module)
                            module = match.Entity;
                    }
                }
            }
            return module;
        }

        /// <summary>
        /// Gets the aux with the given module type, module number and aux number.
        /// </summary>
        /// <param name="moduleType"></param>
        /// <param name="moduleNumber"></param>
        /// <param name="number">aux number</param>
        /// <returns></returns>
        public EntityLookup.EntityDescriptor FindAuxByAddress(IntegritiPlatformDefinitions.MOD_TYPES_T moduleType, int moduleNumber, int number)
        {
            // Takes int module and aux numbers but builds the same Packets key as FindAuxEntity:
            // the module type as a byte and the product cast to uint. A miss returns a new
            // descriptor.
            EntityLookup.EntityDescriptor aux = new EntityLookup.EntityDescriptor();
            if(this.registries.TryGetValue(IntegritiPlatformDefinitions.ENTITY_ENUM_T.Aux, out var registry))
            {
                lock(registry.SyncRoot)
                {
                    if (registry.Packets.TryGetValue((new PacketRegistry.PacketKey((byte)moduleType, (uint)((uint)moduleNumber * number))), out var record))
                        aux = record.Entity;
                }
            }
            return aux;
        }

        /// <summary>
        /// Gets the input with the given module type, module number and input number.
        /// </summary>
        /// <param name="moduleType"></param>
        /// <param name="moduleNumber"></param>
        /// <param name="number">input number</param>
        /// <returns></returns>
        public EntityLookup.EntityDescriptor FindInputByAddress(IntegritiPlatformDefinitions.MOD_TYPES_T moduleType, int moduleNumber, int number)
        {
            // Descriptor version of FindEntityByModule. It uses the same Input registry and the
            // same key, module type plus module number times input number, and returns a new
            // descriptor on a miss.
            EntityLookup.EntityDescriptor input = new EntityLookup.EntityDescriptor();
            if(this.registries.TryGetValue(IntegritiPlatformDefinitions.ENTITY_ENUM_T.Input, out var registry))
            {
                lock(registry.SyncRoot)
                {
                    if (registry.Packets.TryGetValue((new PacketRegistry.PacketKey((byte)moduleType, (uint)((uint)moduleNumber * number))), out var record))
                        input = record.Entity;
                }
            }
            return input;
        }
        #region Misc

        /// <summary>
        /// Gets the abbreviation of an entity type.
        /// </summary>
        string GetEntityAbbreviation(IntegritiPlatformDefinitions.ENTITY_ENUM_T entityType)
        {
            // Maps an entity type to its prefix through the abbreviation fields; Door gives "D"
            // and Aux gives "X". Any type without a case returns "??". GetEntityFormat is its only
            // caller in this class.
            switch (entityType)
            {
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.User: return UserAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Input: return ZoneAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Module: return ModuleAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.DoorType: return DoorTypeAbbreviation;//DT
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.MGroup: return ModuleGroupAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.PGroup: return PermissionGroupAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.QGroup: return QualificationGroupAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FTemplate: return FactMemberTemplateAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Reader: return RetryDestinationAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.BTemplate: return BadgeTemplateAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.GraphicsElement: return GraphicsElementAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Tperiod: return TimePeriodAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LModule: return LineModuleAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Schedule: return CardTechnologyAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.GlobalVariable: return GlobalVariableAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Area: return AreaAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.AreaList: return AreaListAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Door: return DoorAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.DoorList: return DoorListAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Floor: return FloorAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FloorList: return FloorListAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Lift: return LiftAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LiftList: return LiftListAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Aux: return AuxAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.AuxList: return AuxListAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Siren: return SirenAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.PanelAction: return PanelActionAbbreviation;
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ILock: return InterlockAbbreviation;//"IL";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Count: return CountAbbreviation;//"IC";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ActionPreset: return ActionPresetAbbreviation;//"PR";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ActionTimer: return ActionTimerAbbreviation;//"AT";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.TelNum: return TelephoneNumberAbbreviation;//"TN";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.TelList: return TelephoneListAbbreviation;//"TL";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.PhoneIndex: return PhoneIndexAbbreviation;//"PI";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FatFilter: return FatFilterAbbreviation;//"FI";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.CardFormat: return CardFormatAbbreviation;//"CF";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Gtimer: return GlobalTimerAbbreviation;//"GT";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Alog: return InputActionAbbreviation;//"IA";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Aircon: return AirconAbbreviation;//"AC";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Constant: return ConstantAbbreviation;//"CN";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Procedure: return ModAssignAbbreviation;//"MA";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Compare: return ProcedureAbbreviation;//"CP";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Eol: return EolAbbreviation;//"EL";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.CTemplate: return CTemplateAbbreviation;//"TM";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.CTask: return CTaskAbbreviation;//"CT";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.QDevType: return QDevTypeAbbreviation;//"QD";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LType: return LTypeAbbreviation;//"LT";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.QlType: return QlTypeAbbreviation;//"QL"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.HolType: return HolidayTypeAbbreviation;//"HY"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Dns: return DnsDestinationAbbreviation;//"DS"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Foreign: return ForeignEntityAbbreviation;//"FE"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Centity: return CustomEntityAbbreviation;//"CE"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FatFile: return FatFileAbbreviation;//"FF"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Lgroup: return LGroupAbbreviation;//"LG"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.OfflineControl: return OfflineEntriesControlAbbreviation;//"OL"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Apartment: return ApartmentAbbreviation;//"AP"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.UserQual: return UserQualificationAbbreviation;//"UQ"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Location: return LocationAbbreviation;//"L"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.AlogAux: return AuxAlogAbbreviation;//"AA"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ActionList: return ClassAbbreviation;//"CL"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Locker: return AccessLockerAbbreviation;//"LK"
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LockerBank: return LockerBankAbbreviation;//"LB"
            }
            return UnknownAbbreviation;
        }

        /// <summary>
        /// Get item format by using the entity description.
        /// </summary>
        string GetEntityFormat(IntegritiPlatformDefinitions.ENTITY_ENUM_T entityType)
        {
            // Builds a composite format string from the abbreviation and one zero-padded
            // placeholder; the number of zeros sets the minimum digit count. User gives
            // "U{0:00000000}", so 1234 prints as "U00001234", and Area gives "A{0:000}", so 7
            // prints as "A007". Larger numbers are padded, never cut. Types with no case fall back
            // to a two-digit placeholder after "??".
            switch (entityType)
            {
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.User: return GetEntityAbbreviation(entityType) + "{0:00000000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Input: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Module: return GetEntityAbbreviation(entityType) + "{0:00}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.DoorType: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.MGroup: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.PGroup: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.QGroup: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FTemplate: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Reader: return GetEntityAbbreviation(entityType) + "{0:00}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.BTemplate: return GetEntityAbbreviation(entityType) + "{0:00}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.GraphicsElement: return GetEntityAbbreviation(entityType) + "{0}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Tperiod: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LModule: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Schedule: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.GlobalVariable: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Area: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.AreaList: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Door: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.DoorList: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Floor: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FloorList: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Lift: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LiftList: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Aux: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.AuxList: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Siren: return GetEntityAbbreviation(entityType) + "{0:00}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.PanelAction: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ILock: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Count: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ActionPreset: return GetEntityAbbreviation(entityType) + "{0}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ActionTimer: return GetEntityAbbreviation(entityType) + "{0}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.TelNum: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.TelList: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.PhoneIndex: return GetEntityAbbreviation(entityType) + "{0:00}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FatFilter: return GetEntityAbbreviation(entityType) + "{0:00}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.CardFormat: return GetEntityAbbreviation(entityType) + "{0:00}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Gtimer: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Alog: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Aircon: return GetEntityAbbreviation(entityType) + "{0:00}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Constant: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Procedure: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Compare: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Eol: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.CTemplate: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.CTask: return GetEntityAbbreviation(entityType) + "{0:00}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.QDevType: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LType: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.QlType: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.HolType: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Dns: return GetEntityAbbreviation(entityType) + "{0:00}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Foreign: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Centity: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FatFile: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Lgroup: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.OfflineControl: return GetEntityAbbreviation(entityType) + "{0}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Apartment: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.UserQual: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Location: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.AlogAux: return GetEntityAbbreviation(entityType) + "{0:000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ActionList: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Locker: return GetEntityAbbreviation(entityType) + "{0:00000}";
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LockerBank: return GetEntityAbbreviation(entityType) + "{0:00}";
            }
            return GetEntityAbbreviation(entityType) + "{0:00}";
        }

        /// <summary>
        /// Gets the area.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>The area.</returns>
        internal byte GetAreaNumber(IntegritiPlatformDefinitions.ENTITY_T entity)
        {
            // Asks Records for the entity's area with false as the second argument, where
            // GetAreaRecord passes true. The area number found is then cast to byte.
            var x = Records.GetAreaOfEntity(entity, false);
            return (byte)(null == x ? new IntegritiPlatformDefinitions.AREA_RECORD_T() : x.Entity.m_area.m_num);
        }

        /// <summary>
        /// Gets the powerfail area override.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>The powerfail area.</returns>
        internal IntegritiPlatformDefinitions.AREA_RECORD_T GetAreaRecord(IntegritiPlatformDefinitions.ENTITY_T entity)
        {
            // Same lookup as GetAreaNumber but with true. When Records returns null, a default
            // AREA_RECORD_T comes back.
            var x = Records.GetAreaOfEntity(entity, true);
            return null == x ? new IntegritiPlatformDefinitions.AREA_RECORD_T() : x.Entity.m_area.m_num;
        }

        /// <summary>
        /// Returns the letter prefix used in input, aux, module, reader, siren and count names.
        /// Several module types share a prefix; for example, the on-board, 8-expander, EX8, Mercury
        /// and expander types all give "E", so the prefix alone does not identify the module type.
        /// Any type without a case gives "??".
        /// </summary>
        private string GetModuleTypePrefix(IntegritiPlatformDefinitions.MOD_TYPES_T moduleType)
        {
            switch (moduleType)
            {
                case IntegritiPlatformDefinitions.MOD_TYPES_T.CONTROLLER:
                    return "C";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_16_INPUT:
                    return "T";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_32_INPUT:
                    return "T";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_ON_BOARD:
                    return "E";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_RELAY:
                    return "R";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_8_EXPANDER:
                    return "E";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_8_AND_PCB:
                    return "E";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_INTERCONNECT:
                    return "I";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.REMOTE_AIRLOCK_MONITORING:
                    return "AM";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.EX8:
                    return "E";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.PSU:
                    return "P";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.FAST_CUT_3:
                    return "F";


                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_GPIO8_RELAY:
                    return "G";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_ON_BOARD_RELAY:
                    return "E";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_INTERGRATED_RELAY:
                    return "R";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_32_INTERGRATED:
                    return "I";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_TERMINAL_EXPANDER:
                    return "RE";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_MERCURY:
                    return "E";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_EXPANDER_MODULE:
                    return "E";

                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_PX8_BOARD:
                    return "PX";
                case IntegritiPlatformDefinitions.MOD_TYPES_T.INTEGRITI_VASCULA_GATEWAY_32:
                    return "V";
                default:
                    return "??";
            }
        }


        /// <summary>
        /// Formats the display name of an entity.
        /// </summary>
        public string FormatEntityName(IntegritiPlatformDefinitions.ENTITY_T entity)
        {
            // The format string is computed for every type, but the module-based cases (Input,
            // Module, Reader, Aux, Siren, Count, Alog and AlogAux) ignore it and build the name
            // from GetModuleTypePrefix and two-digit numbers. Types with no case here, namely
            // BTemplate, GraphicsElement, LModule, FloorList and PhoneIndex, return "??:???".
            string format = this.GetEntityFormat(entity.TYPE);
            switch (entity.TYPE)
            {
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.User:
                    // The user number is 24 bits stored in three bytes, least significant first.
                    // For example, lsb 0x39, isb 0x30 and msb 0x00 give 0x3039 = 12345, printed as
                    // "U00012345".
                    return string.Format(format, entity.m_user.m_lsb | (uint)entity.m_user.m_isb << 8 | (uint)entity.m_user.m_msb << 16);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Input:
                    // A 16-input module numbered 3 with input 7 prints as "T03:Z07"; with an
                    // unknown module type it prints as "??03:Z07".
                    return string.Format("{0}{1:00}:Z{2:00}", this.GetModuleTypePrefix(entity.m_input.m_mod_type), (byte)entity.m_input.m_mod_num, (byte)entity.m_input.m_input_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Module:
                    // Module names are the prefix plus a two-digit module number, so controller
                    // module 1 prints as "C01".
                    return string.Format("{0}{1:00}", this.GetModuleTypePrefix(entity.m_module.m_mod_type), (byte)entity.m_module.m_mod_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.DoorType:
                    return string.Format(format, (ushort)entity.m_dtype.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.MGroup:
                    return string.Format(format, (ushort)entity.m_mgrp.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.PGroup:
                    return string.Format(format, (ushort)entity.m_pgrp.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.QGroup:
                    return string.Format(format, (ushort)entity.m_qgrp.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FTemplate:
                    return string.Format(format, entity.m_fplate.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Reader:
                    return string.Format("{0}{1:00}", this.GetModuleTypePrefix(entity.m_reader.m_mod_type), (byte)entity.m_reader.m_mod_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Tperiod:
                    // The double cast keeps only the low eight bits, so number 300 prints as
                    // "TP00044". Every (byte) cast in this switch truncates the same way when the
                    // field holds a wider value.
                    return string.Format(format, (byte)((ushort)entity.m_tperiod.m_num));
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Schedule:
                    return string.Format(format, (byte)((ushort)entity.m_schedule.m_num));
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.GlobalVariable:
                    return string.Format(format, (byte)entity.m_gvar.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Area:
                    return string.Format(format, (byte)entity.m_area.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.AreaList:
                    return string.Format(format, (ushort)entity.m_alist.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Door:
                    return string.Format(format, (byte)entity.m_door.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.DoorList:
                    return string.Format(format, (ushort)entity.m_dlist.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Floor:
                    return string.Format(format, (byte)entity.m_floor.m_floor);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Lift:
                    return string.Format(format, (byte)entity.m_lift.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LiftList:
                    return string.Format(format, (ushort)entity.m_llist.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Aux:
                    // A relay module numbered 2 with aux 5 prints as "R02:X05".
                    return string.Format("{0}{1:00}:X{2:00}", this.GetModuleTypePrefix(entity.m_aux.m_mod_type), (byte)entity.m_aux.m_mod_num, (byte)entity.m_aux.m_aux_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.AuxList:
                    return string.Format(format, (ushort)entity.m_xlist.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Siren:
                    return string.Format("{0}{1:00}", this.GetModuleTypePrefix(entity.m_siren.m_mod_type), entity.m_siren.m_mod_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.PanelAction:
                    return string.Format(format, (byte)entity.m_paction.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ILock:
                    return string.Format(format, (byte)((ushort)entity.m_ilock.m_num));
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Count:
                    // Count names use the same layout as Input names, so a Count and an Input at
                    // the same module point print alike; the IC abbreviation does not appear in
                    // them.
                    return string.Format("{0}{1:00}:Z{2:00}", this.GetModuleTypePrefix(entity.m_count.m_mod_type), entity.m_count.m_mod_num, entity.m_count.m_input_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ActionPreset:
                    // ActionPreset here and ActionTimer below use an unpadded placeholder, so
                    // index 5 prints as "PR5" and timer 5 as "AT5".
                    return string.Format(format, entity.m_preset.m_index);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ActionTimer:
                    return string.Format(format, (byte)entity.m_atimer.m_number);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.TelNum:
                    return string.Format(format, (byte)((ushort)entity.m_telnum.m_number));
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.TelList:
                    return string.Format(format, (ushort)entity.m_tellist.m_number);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FatFilter:
                    return string.Format(format, entity.m_fatfile.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.CardFormat:
                    return string.Format(format, (byte)((int)entity.m_cformat.m_num));
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Gtimer:
                    return string.Format(format, entity.m_gtimer.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Alog:
                    return string.Format("{0}{1:00}:Z{2:00}", this.GetModuleTypePrefix(entity.m_alog.m_mod_type), entity.m_alog.m_mod_num, entity.m_alog.m_input_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Aircon:
                    return string.Format(format, entity.m_aircon.m_unit);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Constant:
                    // Constants use the same three-byte layout as users, forming a 24-bit value
                    // with a three-digit minimum; 1000 (lsb 0xE8, isb 0x03) prints as "CN1000".
                    return string.Format(format, (entity.m_constant.m_lsb | (uint)entity.m_constant.m_isb << 8 | (uint)entity.m_constant.m_msb << 16));
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Procedure:
                    return string.Format(format, (byte)entity.m_procedure.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Compare:
                    return string.Format(format, (ushort)entity.m_compare.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Eol:
                    return string.Format(format, (byte)entity.m_eol.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.CTemplate:
                    return string.Format(format, (byte)entity.m_ctemplate.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.CTask:
                    return string.Format(format, (byte)entity.m_ctask.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.QDevType:
                    return string.Format(format, (ushort)entity.m_qdtype.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LType:
                    return string.Format(format, (ushort)entity.m_ltype.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.QlType:
                    return string.Format(format, (ushort)entity.m_qltype.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.HolType:
                    return string.Format(format, (byte)entity.m_holiday.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Dns:
                    return string.Format(format, (byte)entity.m_dns.m_number);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Foreign:
                    return string.Format(format, (ushort)entity.m_foreign.m_reference);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Centity:
                    return string.Format(format, (ushort)entity.m_centity.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.FatFile:
                    return string.Format(format, entity.m_fatfile.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Lgroup:
                    return string.Format(format, (byte)entity.m_lgroup.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.OfflineControl:
                    return string.Format(format, (byte)entity.m_offline.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Apartment:
                    return string.Format(format, (ushort)entity.m_apartment.m_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.UserQual:
                    return string.Format(format, entity.m_user_qual.m_number);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Location:
                    return string.Format(format, (ushort)entity.m_location.m_number);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.AlogAux:
                    // AlogAux names use the aux layout, so they print like Aux names ("R02:X05"
                    // style) and do not include the AA abbreviation.
                    return string.Format("{0}{1:00}:X{2:00}", this.GetModuleTypePrefix(entity.m_alogaux.m_mod_type), entity.m_alogaux.m_mod_num, entity.m_alogaux.m_aux_num);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.ActionList:
                    return string.Format(format, (ushort)entity.m_actionlist.m_item);
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.Locker:
                    return string.Format(format, (byte)((ushort)entity.m_locker.m_item));
                case IntegritiPlatformDefinitions.ENTITY_ENUM_T.LockerBank:
                    return string.Format(format, (byte)entity.m_lbank.m_item);
            }
            // Reached only by types with no case above; the format string computed at the top is
            // discarded for them.
            return "??:???";
        }
        #endregion //Misc
    }
}
