using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
namespace Holders
{
    /// <summary>
    /// A pending write to one controller's database made outside the normal sync; equality looks at
    /// controller, entity reference, one further value and whether a superseding record exists.
    /// </summary>
    public sealed partial class ControllerWriteRequest : ControllerWriteBase, System.IEquatable<ControllerWriteRequest>
    {
        private ControllerWriteRequest.WriteKind _whatFor;
        private long _ormRowVersion;
        private long _causingEntityId;
        private ushort _subpacketSequenceNumber;
        private uint _controllerDbVersion;
        private bool _hasBeenProcessed;
        private int _syncGroupOrder;
        private byte _numExtendedRecords;
        /// <summary>
        /// Holds the record that replaced this write; null means the write still stands, and both
        /// supersession getters read only this field.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.PendingOutOfBandControllerWrite _pendingWrite;
        /// <summary>
        /// Enumeration of the type of action this pending write will perform ie, modifying or deleting existing entries in the controller database
        /// </summary>
        [global::System.ComponentModel.TypeConverter(typeof(global::IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum WriteKind
        {
            [global::IXLAVO.Util.Translation.IRDescriptionAttribute("Write")]
            Write,
            [global::IXLAVO.Util.Translation.IRDescriptionAttribute("Delete")]
            Delete,
        }
        /// <summary>
        /// Non-parameterized constructor, initializes internal parameters
        /// </summary>
        public ControllerWriteRequest()
        {
        }
        /// <summary>
        /// Constructor for when the modification will involve a pure data payload, without an entity association
        /// </summary>
        /// <param name="whatFor"></param>
        /// <param name="controller"></param>
        /// <param name="reference"></param>
        public ControllerWriteRequest(ControllerWriteRequest.WriteKind whatFor, IXLAVO.Integriti.DbObjects.Controller controller, EntityKey reference) : base(controller, reference)
        {
            // Only the kind is recorded here, so CausingEntityID stays 0, which the property
            // documents as having no causing entity.
            InstanceHolder0737.Invoke(this, whatFor);
        }
        /// <summary>
        /// Constructor for when the modification requires an associated entity
        /// </summary>
        /// <param name="whatFor"></param>
        /// <param name="controller"></param>
        /// <param name="reference"></param>
        /// <param name="causingEntity"></param>
        public ControllerWriteRequest(ControllerWriteRequest.WriteKind whatFor, IXLAVO.Integriti.DbObjects.Controller controller, EntityKey reference, IXLAVO.Integriti.DbObjects.Entity causingEntity) : base(controller, reference)
        {
            InstanceHolder0737.Invoke(this, whatFor);
            // Both values are taken from the causing entity at construction time, so later changes
            // to that entity are not reflected here.
            SingletonHolder59.Invoke(this, SingletonHolder822.Resolve(causingEntity));
            SelfHolder016.Invoke(this, InstanceHolder0727.Resolve(causingEntity));
        }
        /// <summary>
        /// Enumeration of the type of action this pending write will perform ie, modifying or deleting existing entries in the controller database
        /// </summary>
        public ControllerWriteRequest.WriteKind WhatFor
        {
            get
            {
                return _whatFor;
            }
            private set
            {
                _whatFor = value;
            }
        }
        /// <summary>
        /// The ORM Row Version of the entity that caused this pending OOB write
        /// </summary>
        public long ORMRowVersion
        {
            get
            {
                return _ormRowVersion;
            }
            set
            {
                _ormRowVersion = value;
            }
        }
        /// <summary>
        /// The entity ID of the entity that caused this pending out of bound controller write. If this value is 0, there is no causing entity
        /// </summary>
        public long CausingEntityID
        {
            get
            {
                return _causingEntityId;
            }
            set
            {
                _causingEntityId = value;
            }
        }
        /// <summary>
        /// The subpacket sequence number used for this create will be recorded here so that out of order execution can be detected.
        /// </summary>
        public ushort WELLEVIOSubpacketSequenceNumber
        {
            get
            {
                return _subpacketSequenceNumber;
            }
            set
            {
                _subpacketSequenceNumber = value;
            }
        }
        /// <summary>
        /// The database version of the controller as it was when the task was created.
        /// </summary>
        public uint ControllerDBVersion
        {
            get
            {
                return _controllerDbVersion;
            }
            private set
            {
                _controllerDbVersion = value;
            }
        }
        /// <summary>
        /// Flag that is set when the controller has acknowledged the task was performed
        /// </summary>
        public bool HasBeenProcessed
        {
            get
            {
                return _hasBeenProcessed;
            }
            private set
            {
                _hasBeenProcessed = value;
            }
        }
        /// <summary>
        /// Plain settable ordering value within a sync group; nothing in this class reads or checks
        /// it.
        /// </summary>
        public int SyncGroupOrder
        {
            get
            {
                return _syncGroupOrder;
            }
            set
            {
                _syncGroupOrder = value;
            }
        }
        /// <summary>
        /// Set the controller DB version on this write
        /// </summary>
        /// <param name="controllerDBVersion"></param>
        public void UpdateControllerVersion(uint controllerDBVersion)
        {
            // Storing a version also sets a flag to true, so recording the controller version is
            // what marks this write as processed; there is no path that clears it again.
            StaticSelfHolder101.Invoke(this, controllerDBVersion);
            InstanceHolder0543.Invoke(this, true);
        }
        /// <summary>
        /// The # of ancillary PendingOOB records that were packaged with this record. For the purposes of the ID's available to the i-bus command, this is important...
        /// since reported Ids will all be allocated in order when new records are created, this numExtended value always tells the scenario/command what the 'ID count'
        /// is to allocate to remove bi-di comms completely.
        /// </summary>
        public byte NumExtendedRecords
        {
            get
            {
                return _numExtendedRecords;
            }
            set
            {
                _numExtendedRecords = value;
            }
        }
        /// <summary>
        /// True if the entity that caused this write is an identity entity type
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public bool get_IsIdentityCause()
        {
            // A zero result means there is nothing to look up, so the method returns false without
            // any further lookup.
            if (Sentinel027.Invoke(InstanceHolder0115.Invoke(this)) != 0)
            {
                var t = InstanceHolder02410.Invoke(Sentinel0172.Invoke(InstanceHolder0115.Invoke(this)));
                // A failed lookup counts as not an identity cause instead of throwing.
                if (t == null) return false;
                return InstanceHolder09210.Invoke(t) == global::IXLAVO.Integriti.DbObjects.EntityManager.EntityIdentityType.GlobalEntity;
            }
            else return false;
        }
        /// <summary>
        /// returns the encoded CR1765 entity ID if relevant to this PendingOOB entry
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public ushort get_EncodedIdentityId()
        {
            // Non-identity causes always yield 0, so callers can treat 0 as "no encoded identity
            // id".
            if (!get_IsIdentityCause()) return 0;
            return Sentinel027.Invoke(InstanceHolder0115.Invoke(this));
        }
        /// <summary>
        /// If set, this pending OOB write has been superceded by another PendingOOB that has effectively logically deleted it.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public global::System.Guid get_SupersededById()
        {
            // Copying the field to a local means a concurrent SetPendingWrite cannot change the
            // reference between the null check and the read.
            var t = _pendingWrite;
            if (t == null)
            {
                // Guid.Empty stands for "not superseded", matching IsSuperseded returning false.
                return global::System.Guid.Empty;
            }
            return SingletonHolder0793.Invoke(t);
        }
        /// <summary>
        /// If set, this pending OOB write has been superced by another PendingOOB that has effectively logically deleted it.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public bool get_IsSuperseded()
        {
            return _pendingWrite != null;
        }
        /// <summary>
        /// Passing null makes this write count as not superseded again; the record is stored as
        /// given, without checks.
        /// </summary>
        public void SetPendingWrite(IXLAVO.Integriti.DbObjects.PendingOutOfBandControllerWrite pendingWrite)
        {
            _pendingWrite = pendingWrite;
        }
        /// <summary>
        /// Equality comparer. Compares database row versions
        /// </summary>
        /// <param name="other">The object to compare against (generally a HACT from the database)</param>
        /// <returns>true if the data contained within is identical and the entity matches</returns>
        public bool Equals(ControllerWriteRequest other)
        {
            // Reads the controller from other before any null check, so a null argument is not
            // handled here.
            if (SelfHolder65.Resolve(InstanceHolder0772.Resolve(other)) != SelfHolder65.Resolve(InstanceHolder0772.Invoke(this))) return false;
            if (!InstanceHolder98.Resolve(EntityReferenceAccessor.Resolve(other), EntityReferenceAccessor.Invoke(this))) return false;
            if (ValueHolder132.Resolve(other) != ValueHolder132.Invoke(this)) return false;
            // Only whether a superseding record is present is compared, not which record it is, so
            // two writes replaced by different records are equal.
            if ((Sentinel0362.Resolve(other) == null) != (Sentinel0362.Invoke(this) == null)) return false;
            return true;
        }
        /// <summary>
        /// Debug Utility override
        /// </summary>
        /// <returns>User Identifiable string</returns>
        public override string ToString()
        {
            // Text is built from two resource strings and two values of this write, for debug
            // display only.
            return SelfHolder144.Invoke(ResourceStrings.GetString(5692), Sentinel115.Invoke(this), SelfHolder108.Invoke(ResourceStrings.GetString(5735), (object)SingletonHolder0192.Invoke(this)));
        }
    }
}
namespace Holders
{
    /// <summary>
    /// Common state for a controller write: target controller, entity reference, encoded payload
    /// and a readable description.
    /// </summary>
    public class ControllerWriteBase
    {
        private global::IXLAVO.Integriti.DbObjects.Controller _controller;
        private EntityKey _entityReference;
        /// <summary>
        /// The array is stored and returned as the same instance, so changes made by a caller after
        /// setting it show up here too.
        /// </summary>
        private byte[] _data;
        private string _description;
        /// <summary>
        /// Internal constructor. You should never have a reason to use this natively. 
        /// </summary>
        public ControllerWriteBase()
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="controller">The controller that this write is for</param>
        /// <param name="reference">The database entity this write concerns</param>
        public ControllerWriteBase(global::IXLAVO.Integriti.DbObjects.Controller controller, EntityKey reference)
        {
            // The controller and reference must be stored first, because the description built
            // next reads both back from this instance.
            SharedSingletonHolder68.Invoke(this, controller);
            SelfHolder051.Invoke(this, reference);
            // The description is fixed at construction; changing Controller or EntityReference
            // later does not update it.
            StaticHolder0112.Invoke(this, InstanceHolder0994.Invoke(ResourceStrings.GetString(5764), new object[] {
                    StringBuilderReader.Resolve(EntityReferenceAccessor.Invoke(this)),
                    ControllerNameSource.Resolve(InstanceHolder0772.Invoke(this))}));
        }
        /// <summary>
        /// The controller
        /// </summary>
        public global::IXLAVO.Integriti.DbObjects.Controller Controller
        {
            get
            {
                return _controller;
            }
            set
            {
                _controller = value;
            }
        }
        /// <summary>
        /// The database entity that this write refers to
        /// </summary>
        public EntityKey EntityReference
        {
            get
            {
                return _entityReference;
            }
            set
            {
                _entityReference = value;
            }
        }
        /// <summary>
        /// Encoded configItems that you are making the controller update...
        /// </summary>
        public byte[] Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        /// <summary>
        /// Override for ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return InstanceHolder1347.Invoke(this);
        }
    }
}
