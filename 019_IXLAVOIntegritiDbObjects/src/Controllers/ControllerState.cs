/*
 * Holds the stored state of one Integriti controller as a union-mapped subtype of
 * ControllerStateBase. Properties marked with Column cover connection details, state and review
 * progress, expansion kit status, and sync high-water marks. The attributes on them also set the
 * category, display name and grid editability each shows. LastConnectTimeLocal is computed from
 * the stored UTC time, and the properties at the end carry no Column attribute. The Preconstructor
 * override gives LastGoodPartitionID its starting value of 65535.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Util;
using IXLAVO.ORM.Mapping;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Controllers
{
    using DbObjects;

	
    /// <summary>
    /// This represents the database state for each Integriti controller type.
    /// </summary>
	[ORM.Mapping.Union()]
    [TypeId(ControllerStateBase.ControllerStateType.IntegritiControllerState)]
    [EntityDisplayName("Integriti Controller State", "Integriti Controller State")]
    public partial class ControllerState : ControllerStateBase
    {
        protected override void Preconstructor()
        {
            // The base setup runs first, then LastGoodPartitionID is set, so each new instance
            // starts at 65535 instead of the int default of 0.
            base.Preconstructor();
            LastGoodPartitionID = 65535;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerState"/> class.
        /// </summary>
        public ControllerState()
        { 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerState"/> class.
        /// </summary>
        /// <param name="c">The controller associated with this state.</param>
        public ControllerState(Controller c)
            : base(c)
        {

        }
        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        public new Controller Controller
        {
            get
            {
                // Because this uses "as", it returns null rather than throwing when the base holds
                // no controller or one of another type.
                return base.Controller as Controller;
            }
            set
            {
                // The setter only accepts this namespace's Controller type but stores it through
                // the base property, so both views see the same object.
                base.Controller = value;
            }
        }

        /// <summary>
        /// ReadOnly(true) stops editing in a property grid, but the setter stays public, so code
        /// can still assign this value.
        /// </summary>
        [IRCategory("Connection")]
        [ReadOnly(true)]
        [Column()]
        [IRDisplayName("Last/Current Server Address")]
        public string LastServerIPAddress
        {
            get;
            set;
        }

        [IRCategory("Connection")]
        [ReadOnly(true)]
        [Column()]
        [IRDisplayName("Last/Current Comms Task Index")]
        public byte LastCommsTaskIndex
        {
            get;
            set;
        }

        /// <summary>
        /// DirectoryVersion has no ReadOnly attribute, unlike most of its neighbours, so a property
        /// grid lets users edit it.
        /// </summary>
        [IRCategory("Version")]
        [Column()]
        [IRDisplayName("Directory version number")]
        public uint DirectoryVersion
        {
            get;
            set;
        }

        [IRCategory("Connection")]
        [ReadOnly(true)]
        [Column()]
        [IRDisplayName("Last/Current Connection Type")]
        public Controller.ConnectionTypes CurrentConnectionType
        {
            get;
            set;
        }

        [IRCategory("Connection")]
        [ReadOnly(true)]
        [Column()]
        [IRDisplayName("Last/Current Connection Address")]
        public string CurrentAddress
        {
            get;
            set;
        }

        /// <summary>
        /// If this is never assigned, it holds DateTime.MinValue, which LastConnectTimeLocal then
        /// converts as well.
        /// </summary>
        [IRCategory("Connection")]
        [ReadOnly(true)]
        [Column()]
        [IRDisplayName("Last Time Connected (UTC)")]
        public DateTime LastConnectTimeUtc
        {
            get;
            set;
        }

        [IRCategory("Connection")]
        [ReadOnly(true)]
        [IRDisplayName("Last Time Connected (Local time)")]
        public DateTime LastConnectTimeLocal
        {
            // This value has no Column attribute and no setter, so it is never stored; each read
            // converts the stored UTC value with the machine's current time zone. ToLocalTime
            // treats a value whose Kind is Unspecified as UTC and returns a Local value unchanged.
            get { return LastConnectTimeUtc.ToLocalTime(); }
        }

        [IRCategory("State")]
        [ReadOnly(true)]
        [Column()]
        [IRDisplayName("State Synchronisation")]
        public ProgressStatus StateSync
        {
            get;
            set;
        }

        [IRCategory("State")]
        [ReadOnly(true)]
        [Column()]
        [IRDisplayName("Review Streaming")]
        public ProgressStatus ReviewStreaming
        {
            get;
            set;
        }

        [IRCategory("State")]
        [Column()]
        [IRDisplayName("UEK Version")]
        public string UserExpansionKitVersion
        {
            get;
            set;
        }

        /// <summary>
        /// The type converter shows each member through its IRDescription text, such as "Not
        /// Configured" for NotConfigured.
        /// </summary>
        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum PeripheralConnectivityState
        {
            [IRDescription("Not Configured")]
            NotConfigured,
            [IRDescription("Connected")]
            Connected,
            [IRDescription("Missing")]
            Missing,

            // the expansion kit's states as the controller server (015) reports them
            [IRDescription("Flashing")]
            PCS_ONLINE_FLASHING,
            /// <summary>
            /// These are aliases with no values of their own: NotConfigured is 0, Connected 1,
            /// Missing 2 and PCS_ONLINE_FLASHING 3. So PCS_ONLINE equals Connected, and both
            /// PCS_OFFLINE and Disconnected equal Missing. Comparisons cannot tell an alias from
            /// its target, and the name a stored 2 prints under is not fixed by the enum.
            /// </summary>
            PCS_ONLINE = Connected,
            PCS_OFFLINE = Missing,

            // the controller server's (015) name for a missing peripheral
            Disconnected = Missing
        }

        /// <summary>
        /// A new state reads NotConfigured, the enum's zero value, until this is assigned.
        /// </summary>
        [IRCategory("State")]
        [Column()]
        [IRDisplayName("UEK Connection")]
        public PeripheralConnectivityState UEKConnection
        {
            get;
            set;
        }

        [IRCategory("Connection State Detail")]
        [ReadOnly(true)]
        [Column()]
        [IRDisplayName("Time difference (ms)")]
        public int TimeDifferenceMS
        {
            get;
            set;
        }

        [IRCategory("Synchronization")]
        [Column()]
        [IRDisplayName("Is Enrolled")]
        public bool IsEnrolled
        {
            get;
            set;
        }

        [IRCategory("Synchronization")]
        [Column()]
        [IRDisplayName("Last Contiguous Review Record")]
        public long LastContiguousReview_Record
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike LastConnectTimeUtc, this keeps its UTC offset with the time.
        /// </summary>
        [IRCategory("Synchronization")]
        [Column()]
        [IRDisplayName("Last Contiguous Review Time")]
        public DateTimeOffset LastContiguousReview_Time
        {
            get;
            set;
        }

        /// <summary>
        /// This column and the next three are declared NotNull, so each must always hold a value; a
        /// long that was never assigned holds 0.
        /// </summary>
        [IRCategory("Synchronization")]
        [Column(NotNull = true)]
        [IRDisplayName("Highest Panel Record Number")]
        public long HighestPanelDbRecordReceived
        {
            get;
            set;
        }

        [IRCategory("Synchronization")]
        [Column(NotNull = true)]
        [IRDisplayName("Highest Model Row Version saved to reset-proof permanent memory or controller")]
        public long HighestModelRowVersionPermanent
        {
            get;
            set;
        }

        [IRCategory("Synchronization")]
        [Column(NotNull = true)]
        [IRDisplayName("Highest User Model Row Version saved to reset-proof permanent memory or controller")]
        public long HighestUserModelRowVersionPermanent   
        {
            get;
            set;
        }

        [IRCategory("Synchronization")]
        [Column(NotNull = true)]
        [IRDisplayName("Highest Aurm User Model Row Version saved to reset-proof permanent memory or controller")]
        public long HighestAurmUserModelRowVersionPermanent
        {
            get;
            set;
        }

        /// <summary>
        /// This starts at 65535 from Preconstructor rather than 0, so a zero read here means the
        /// value was assigned.
        /// </summary>
        [IRCategory("Synchronization")]
        [Column()]
        [IRDisplayName("The PartitionID that this controller last synced to.")]
        public int LastGoodPartitionID
        {
            get;
            set;
        }

        [IRCategory("Synchronization")]
        [Column()]
        [IRDisplayName("Has incompatible structures, data sync is incomplete")]
        public bool HasIncompatibleStructures
        {
            get;
            set;
        }

        [IRCategory("Synchronization")]
        [ReadOnly(true)]
        [Column()]
        [IRDisplayName("Download Count")]
        public uint DownloadCount
        {
            get;
            set;
        }

        [IRCategory("Synchronization")]
        [Column()]
        [IRDisplayName("Uploading")]
        public int UploadingFromHardware
        {
            get;
            set;
        }
    
        // Values the server's controller state cache keeps for a controller between its jobs
        // (ControllerStateCache); they are held in memory and not stored as columns.
        public int DialupFails { get; set; }
        /// <summary>
        /// All of these are plain auto-properties with C# defaults: 0, false, null, or
        /// DateTime.MinValue for the two dates.
        /// </summary>
        public ushort DoorUserCount { get; set; }
        public ProgressStatus EngineeringProgramming { get; set; }
        public bool FirstSyncStatus { get; set; }
        public long Timeout { get; set; }
        public long Duration { get; set; }
        public long Interval { get; set; }
        public long IntervalAdjust { get; set; }
        public long Counter { get; set; }
        public long CounterAdjust { get; set; }
        public System.DateTime Date { get; set; }
        public System.DateTime LastCheck { get; set; }
        public string L2CTrimServerVersion { get; set; }
        public uint AuthoritySequence { get; set; }
        public byte Latch { get; set; }
        public string Description { get; set; }
    }
}
