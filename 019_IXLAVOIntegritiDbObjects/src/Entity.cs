using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Util.Translation;
using System.Globalization;
using IXLAVO.Integriti.DbObjects.Controllers;
using Integriti.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A common base class for all entities that should resolve to a base address. Including:
    /// Controllers, Zones, Inputs, outputs, Cards, Areas, Floors, Doors, Floor Plans, Channels(CCTV), Labels, Calendar Labels,
    /// Schedules, Lifts, Terminals, Users, Terminal Groups and User Groups
    /// 
    /// But excluding:
    /// Partitions, Items, Png Files, Gui Layouts, Meeting Zones, Users, Sequences, Tasks, Recievers, Module Links, Task Queue Links
    /// </summary>
    [Serializable]
    [Audit(Enabled = true)]
    [Table]
    [DelayLoadDerivedProperties]
    [Index("IX_MigrationKey", false, new string[] { "MigrationKey" })]
    [Index("IX_SyncGroupPartition", false, new string[] { "SyncGroup", "PartitionOrControllerID", "RowVersion", "^Controller_ID" })]
    [Index("SCIX_ControllerID_V2", false, new string[] { "^Controller_ID", "IsPremonition", "RowVersion" })]
    [Index("IX_RowVersion", false, new string[] { "RowVersion", "^TypeID", "^Controller_ID", "^Site_ID" })]
    [Index("IX_EnsureGIDUnique", true, new string[] { "GID" })]
    [Index("IX_TypeID", false, new string[] { "^TypeID" })]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ReferenceConverter))]
    [IXLAVO.Util.Translation.EntityDisplayName("Entity", "Entities")]
    [InterceptCriteria((typeof(SiteControllerInterceptor)))]
    [InterceptCriteria((typeof(SubqueryPathInterceptor)), ApplyToSubclasses = true)]
    [InterceptCriteria((typeof(BaseCriteriaInterceptor)), ApplyToSubclasses = true)]

    [TypeDescriptionProvider(typeof(DBObjectPropertyDescriptorProvider))]
    public abstract class Entity : AbstractIntegritiObject, IPermissionableObject, IProvideDisplayHint, CustomFieldDescriptors.ICustomFieldProvidor, IProvideLocationProvider
    {

        #region J_ privates

        /// <summary>
        /// J_ primary key. Represents an ID as <br />
        /// AABBBBCCCCCC (hex) <br />
        /// A = entity type, <br />
        ///  - 1 bit encoded controller flag <br />
        ///  - 1 bit encoded secondary controller flag <br />
        ///  - 8 bits encoded entity type <br />
        /// B = partition, <br />
        ///  - 16 bits encoded partition <br />
        /// C = address num (momentum) — not unform for all entities. <br />
        /// </summary>
        private long m_id;

        private bool m_isPremonition;
        private Guid m_gid;
        private string m_address; // used to cache address strings.
        private long m_addressID; //holds the ID used to generate the cached address, use this to ensure the cached value is out of date.
        private SyncGroupType m_syncGroup;
        private EntityState m_state;
        private RecordRestrictions m_panelRestrictions;
        private List<LabelKeyword> m_keywords;
        private List<RefCCTVCameraEntity> m_integratedDevices;
        private List<CustomFieldValue> m_customFieldValues;
        private bool m_isUnlicensed;
        private List<SystemWarning> m_warnings;
        private string m_migrationKey;

        #endregion J_ privates

        static System.Collections.Concurrent.ConcurrentDictionary<Type, Tuple<int, int>> maxSizeCache = new System.Collections.Concurrent.ConcurrentDictionary<Type, Tuple<int, int>>();
        static System.Collections.Concurrent.ConcurrentDictionary<Type, Tuple<int, int>> thirdPartyMaxSizeCache = new System.Collections.Concurrent.ConcurrentDictionary<Type, Tuple<int, int>>();

        #region J_ abstract

        /// <summary>
        /// J_ Override this method to return the correct type. This is used to construct the Entity ID used by the API
        /// </summary>
        protected abstract EntityType EntityType { get; }

        #endregion J_ abstract

        #region J_ standard constructors + static constructors

        // No static Constructors
        // No resources being used after construction, no need for IDisposable

        /// <summary>
        /// Setup the default constructor
        /// </summary>
        protected Entity()
        {
            // ID starts at zero, so this writes only the type bits. Later Partition, Subkey or
            // Address assignments pass the type check in the ID setter.
            ID = NaturalKey.SetEntityType(ID, EntityType);
            GID = Guid.NewGuid();
            ModifiedBy = null;
            ModifiedDate = DateTime.Now;
            CreationDate = DateTime.Now;

            // set up all the text fields so they don't throw a null exception.
            this.Name = "";
            this.Notes = "";
        }

        #endregion J_ standard constructors + static constructors

        #region J_ J_ publics


        #region J_ permissions

        [System.ComponentModel.ReadOnly(true)]
        [IRDisplayName("Entity Type")]
        [IRCategory("Details")]
        [ProjectedColumn(RawSQL = "Entity.TypeID", NotInSelect = true)]
        /// <summary>
        /// Represents the type of Entity
        /// </summary>
        public EntityType Type
        {
            get
            {
                return EntityType;
            }
        }

        /// <summary>
        /// related to PostSharp, skipping this sought to cause performance problems likely by using IL first time.
        /// </summary>
        /// <returns></returns>
        public EntityType getEntityType()
        {
            return EntityType;
        }

        [CreatedByReference]
        [Column]
        [IRDescription("Sometimes entities are created to preserve referential integrity, when they are referenced by entities that are being saved.\r\nThese entities are premonitions.\r\nThis allows an upload of entities that includes cycles in the data model in only a single pass.")]
        public bool IsPremonition
        {
            get { return this.m_isPremonition; }
            set { this.m_isPremonition = value; }
        }

        private void EnsureGIDUnique(string mn_Address)
        {
            // The current partition is read before ID is replaced. The new natural key is then
            // looked up for that partition and the given address.
            var partID = NaturalKey.GetPartition(ID);

            this.ID = EntityManager.GetNaturalKey(partID, partID, mn_Address);
        }

        /// <summary>
        /// New Entities use a default constructor, this method allows for a secondary type of constructor
        /// where an empty collection is initialized.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();

            //initialize the custom property lists to an empty list
            this.CustomFieldValues = new List<CustomFieldValue>();
            this.Keywords = new List<LabelKeyword>();
            // The accessor is bound to this instance and reads CustomFieldValues.
            this.CustomFieldAccessor = new CustomValueAccessor(this);

            this.Warnings = new List<SystemWarning>();
        }

        #endregion J_ permissions

        #endregion J_ J_ publics

        #region J_ J_ getter/setter
        /// <summary>
        /// Gets and sets the database IDS as a long primitive type (internal)
        /// </summary>
        [IRDisplayName("Database ID")]
        [IRDescription("The ID of this object in the database.")]
        [PrimaryKey]
        [ReadOnly(true)]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public long ID
        {
            get { return m_id; }

            set
            {
                // Setting the same value is a no-op, so reassigning the current ID on a saved
                // record does not throw.
                if (m_id.Equals(value))
                    return;

                // The primary key may only change while the record is unsaved. Partition and
                // Subkey writes go through here and obey the same rule.
                if (!IsNew())
                    throw new IXLAVO.ORM.Entity.PrimaryKeyChangeException();

                // The type bits embedded in the new ID must match this class's EntityType. A key
                // from another entity type is rejected.
                var manualEntityType = NaturalKey.GetEntityType(value);
                if (manualEntityType != EntityType)
                {
                    throw new InvalidIdentityException(string.Format("Invalid Entity Type. expected '{0}' got '{1}'", EntityType, manualEntityType));
                }
                m_id = value;
            }
        }

        /// <summary>
        /// Maintains persistence, uniqueness and uses its own auto number system to ensure that addresses which are allocated to the same partition
        /// will never resolve to the same address. This is very important because it means that an object is uniquely identifiable between integriti controllers
        /// and will cause replication work smoothly
        /// </summary>
        [ColumnAttribute(NotNull = true, IsSurrogate = true)]
        [DoNotDuplicate]
        public System.Guid GID { get { return this.m_gid; } set { this.m_gid = value; } }

        /// <summary>
        /// Getter setter for the partition which this entity is associated to. partitions are chunks of 65535 IDs that are associated to the controller
        /// This includes addresses and sometimes descriptors (if the object descrtibes a controller). In a nutshell this allows for entities which may touch
        /// both the controller and the partition to do so elegantly and predicatably.
        /// </summary>
        public int Partition
        {
            get { return NaturalKey.GetPartition(ID); }
            // The value is truncated to 16 bits. Anything above 65535 wraps rather than failing.
            set { ID = NaturalKey.SetPartition(ID, (ushort)value); }
        }

        /// <summary>
        /// Getter setter for the Subkey. This is used when attempting to offset the address in the partition by an arbitrary or set number.
        /// its primary function is to aid in importing third party software database backups (or any legacy databases). A third party may have pre-existing
        /// addresses or numbers that the software would naturally generate normally, therefor causing conflicts that cannot be resolved. A subkey can be used
        /// to avoid conflicts when generating addresses.
        /// </summary>
        protected int Subkey
        {
            get { return (int)NaturalKey.GetSubkey(ID); }
            // A negative value is reinterpreted as a large unsigned subkey.
            set { ID = NaturalKey.SetSubkey(ID, (uint)value); }
        }

        /// <summary>
        /// Encodes the controller which this object is attached to. This feature was used for the early implementatiom of the software and performs different
        /// functions on various objects. For controllers it describes the entity/hardware that is being communicated with. For partitions
        /// it describes the object that owns the partition because partitions do not have a controller. Sites do have a controller
        /// but are guaranteed to be associated to a 
        /// </summary>
        [PersistedProperty("ID")]
        [LoadOnly]

        [IRDisplayName("ID")]
        [IRDescription("The ID number of the selected entity.")]
        [IRCategory("Details")]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter)]
        [Column]
        [LoadWithStub]
        public string Address
        {
            get
            {
                // The cached address is rebuilt whenever it is empty or was produced from a
                // different ID. This keeps it in step after Partition, Subkey or ID change.
                if (string.IsNullOrEmpty(m_address) || ID != m_addressID)
                {
                    var usingPartition = NaturalKey.GetPartition(ID);
                    string sitePrefix = "";
                    // A site prefix, the text before the first dot, is carried over only when the
                    // partition has actually changed to a non-zero one. This lets a re-partitioned
                    // record keep its site qualifier.
                    if (m_address != null && usingPartition != 0 && usingPartition != NaturalKey.GetPartition(m_addressID) && m_address.Contains("."))
                    {
                        sitePrefix = m_address?.Split('.')[0] ?? "";
                    }

                    // m_addressID is recorded before the lookup. Together with the check above,
                    // this means the address is only regenerated when ID changes again.
                    m_addressID = ID;
                    m_address = EntityManager.GetAddress(ID, sitePrefix);
                }

                return m_address;
            }

            set
            {
                // the addresses used to be locked once the object had been saved, however this is no longer the case because you can
                // forcably obtain addresses outside of the regular ranges
                if (IsNew() && m_address != value)
                {
                    EnsureGIDUnique(value);
                    m_address = value;
                    // The ID is stamped after EnsureGIDUnique has changed it, so the getter treats
                    // the assigned string as current and does not regenerate it.
                    m_addressID = ID;
                }
            }
        }

        [ColumnAttribute(ReadOnly = true)]
        [IRDisplayName("Sync Group")]
        [ReadOnly(true)]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public SyncGroupType SyncGroup
        {
            get { return this.m_syncGroup; }
            set { this.m_syncGroup = value; }
        }

        [Column]
        [IRDisplayName("Partition Or Controller ID")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public int PartitionOrControllerID
        {
            // This simply exposes Partition, so assigning it is subject to the same
            // new-record-only and type-check rules in the ID setter.
            get { return Partition; }
            set { Partition = value; }
        }

        [OneToOne(Inverse = true)]
        [IRDisplayName("State")]
        [IRCategory("State")]
        [ReadOnly(true)]
        [Visibility(Level = VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter)]
        public EntityState State
        {
            get { return this.m_state; }
            set { this.m_state = value; }
        }

        [IRCategory("Details")]
        [Column]
        public RecordRestrictions PanelRestrictions
        {
            get { return this.m_panelRestrictions; }
            set { this.m_panelRestrictions = value; }
        }

        [ManyToMany("RefKeywordEntity", LocalColumnName = "Entity_ID", ForeignColumnName = "NavigationGroup_ID")]
        [IRDisplayName("Keywords")]
        [Visibility(VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter)]
        public List<LabelKeyword> Keywords
        {
            get { return this.m_keywords; }
            set { this.m_keywords = value; }
        }

        [OneToMany]
        [Composition]
        public List<RefCCTVCameraEntity> IntegratedDevices
        {
            get { return this.m_integratedDevices; }
            set { this.m_integratedDevices = value; }
        }

        [OneToMany]
        [Composition]
        public List<CustomFieldValue> CustomFieldValues
        {
            get { return this.m_customFieldValues; }
            set { this.m_customFieldValues = value; }
        }

        /// <summary>
        /// a convenience accessor for obtaining encapsulated entity field values
        /// </summary>
        public CustomValueAccessor CustomFieldAccessor { get; private set; }
        public object GetPropValue(string name) => DBObjectTypeInfo.Get(GetType()).GetPropertyDescriptor(name)?.GetValue(this);

        [Column]
        public bool IsUnlicensed { get { return this.m_isUnlicensed; } set { this.m_isUnlicensed = value; } }

        [OneToMany(CascadeUpdate = CascadeType.Cascade, CascadeDelete = CascadeType.Cascade, ColumnName = "AffectedEntity_ID")]
        [XmlIgnore]
        public List<SystemWarning> Warnings { get { return this.m_warnings; } set { this.m_warnings = value; } }

        /// <summary>
        /// A key for identifying a record across databases.
        /// </summary>
        /// <remarks>
        /// For Entity Types that do not use the controller/partition addressing scheme from the parent Entity, indicate whether the record was created by a Migration.
        /// A unique combination of CreatedByUpload and the M_Key enables a sync site to de-duplicate records created in a partition where an Upgrade from a non-sync version occurred.
        /// A value in this field mean that we know that the record was not uploaded by a sync site
        /// </remarks>
        [Column]
        public string MigrationKey { get { return this.m_migrationKey; } set { this.m_migrationKey = value; } }

        // This throws if Warnings has been set to null.
        public bool HasWarnings { get { return Warnings.Count > 0; } }
        #endregion J_ J_ getter/setter

        #region J_ J_ - services

        public override string ToString()
        {
            // If Name is blank or whitespace, the address is used instead, with an empty string as
            // the final fallback.
            return !string.IsNullOrWhiteSpace(Name) ? Name : Address ?? "";
        }

        public ILocationProvider LocationProvider => this.State;


        #endregion J_ J_ - services


        #region J_ J_ validation. Should probably move to a subclass of a startup

        /// <summary>
        /// Lookup the state field of an entity when resolving DisplayHints, allows users
        /// to set state for entities (such as the partition or module.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public StatusDisplayHint DisplayHint(string property)
        {
            // Only property paths beginning with "State" produce a hint, and only when a state is
            // loaded. Everything else returns null.
            if (!property.StartsWith("State") || State == null)
                return null;
            return State.SummaryDisplayHint(this);
        }

        internal static string GetDeletedDisplayName()
        {
            return TS.Translate("[DELETED]");
        }

        public static int Max_GlobalNumberWhenPartitioned(Type modelType)
        {
            // get the global, and the local, then handle conversion of global to local (windows client only understands local)
            var globalAddr = Max_Number(modelType, false);
            var localAddr = Max_Number(modelType, true);

            // The Windows client only handles partition-local numbers, so when the global and
            // in-partition limits differ the local limit less one is returned. For example, a
            // global entity with MaxAddressSize 1000 gives global 1000 and local 501, so the
            // result is 500. When both limits are equal, the shared value is returned unchanged.
            return globalAddr != localAddr ? localAddr - 1 : globalAddr;
        }

        public static int Max_Number(Type modelType, bool bInPartition, bool isIntegritiController = true)
        {
            // Cache these values to avoid re-initializing the types
            var sizeCache = isIntegritiController ? maxSizeCache : thirdPartyMaxSizeCache;
            var maxSizesForType = sizeCache.GetOrAdd(modelType,
            delegate (Type _)
            {
                try
                {
                    // Building a throwaway instance is the only way to read MaxAddressSize,
                    // because it is an instance member. Any failure here, including a type that is
                    // not an Entity, falls through to the unbounded default below.
                    Entity item = Activator.CreateInstance(modelType) as Entity;


                    if (item is GlobalEntity)
                    {
                        var asGlobal = item as GlobalEntity;
                        // Item1 is the global limit and Item2 the in-partition limit. Integer
                        // division halves the global size and adds one, so 1000 gives 501 and 999
                        // gives 500.
                        return new Tuple<int, int>(asGlobal.MaxAddressSize, asGlobal.MaxAddressSize / 2 + 1);
                    }
                    else if (item is ControllerEntity)
                    {
                        var asController = item as ControllerEntity;
                        // A fresh instance has no controller, and MaxAddressSize is read only
                        // after a controller is set. The flag chooses between a native controller
                        // and a third-party one.
                        if (asController.Controller == null)
                        {
                            if (isIntegritiController)
                            {
                                asController.Controller = new IXLAVO.Integriti.DbObjects.Controller();
                            }
                            else
                            {
                                asController.Controller = new UnknownThirdPartyController();
                            }
                        }
                        return new Tuple<int, int>(asController.MaxAddressSize, asController.MaxAddressSize);
                    }
                    else if (item is IXLAVO.Integriti.DbObjects.ModuleEntity)
                    {
                        // Module entities get the full 16-bit range for both limits.
                        return new Tuple<int, int>(65535, 65535);
                    }
                }
                catch (Exception)
                {
                }

                IXLAVO.Logging.Log.Write(Logging.LogLevel.Information, "Unknown max size for Type: {0}", modelType.ToString());
                // Types that are unrecognised or fail to instantiate are treated as unlimited.
                // This result is cached like any other, so the log line appears once per type.
                return new Tuple<int, int>(int.MaxValue, int.MaxValue);
            });

            return bInPartition ? maxSizesForType.Item2 : maxSizesForType.Item1;
        }


        #endregion J_ J_ validation. Should probably move to a subclass of a startup
    }
}
