using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    public partial class Alert : DBObject, ICustomFieldProvidor, ILocationProvider
    {
        /// <summary>
        /// Gets or sets Door
        /// </summary>
        [ManyToOne(NotEnforced = true)]
        [DelayLoad(true)]
        [IRDisplayName("Door")]
        public Door Door { get; set; }
        /// <summary>
        /// Gets or sets Input
        /// </summary>
        [ManyToOne(NotEnforced = true)]
        [DelayLoad(true)]
        [IRDisplayName("Input")]
        public Input Input { get; set; }
        /// <summary>
        /// Gets or sets Auxiliary
        /// </summary>
        [ManyToOne(NotEnforced = true)]
        [DelayLoad(true)]
        [IRDisplayName("Auxiliary")]
        public Auxiliary Auxiliary { get; set; }
        /// <summary>
        /// Gets or sets User
        /// </summary>
        [ManyToOne(NotEnforced = true, ColumnName = "TUser_ID")]
        [DelayLoad(true)]
        [IRDisplayName("User")]
        public User User { get; set; }

        /// <summary>
        /// Gets or sets ProcessGroup
        /// </summary>
        [ManyToOne(NotEnforced = true)]
        [DelayLoad(true)]
        [IRDisplayName("Process Group")]
        public ProcessGroup ProcessGroup { get; set; }

        /// <summary>
        /// Gets or sets LANModule
        /// </summary>
        [ManyToOne(NotEnforced = true, ColumnName = "LANModuleBase_ID")]
        [DelayLoad(true)]
        [IRDisplayName("LAN Module")]
        public LANModuleBase LANModule { get; set; }

        /// <summary>
        /// Gets or sets TimePeriod
        /// </summary>
        [ManyToOne(NotEnforced = true)]
        [DelayLoad(true)]
        [IRDisplayName("Time Period")]
        public TimePeriod TimePeriod { get; set; }

        /// <summary>
        /// Gets or sets Location
        /// </summary>
        [ManyToOne(NotEnforced = true)]
        [DelayLoad(true)]
        [IRDisplayName("Location")]
        public Location Location { get; set; }

        /// <summary>
        /// Gets or sets LiftFloor
        /// </summary>
        [ManyToOne(NotEnforced = true)]
        [DelayLoad(true)]
        [IRDisplayName("Lift Floor")]
        public LiftFloor LiftFloor { get; set; }

        /// <summary>
        /// Gets or sets LiftCar
        /// </summary>
        [ManyToOne(NotEnforced = true)]
        [DelayLoad(true)]
        [IRDisplayName("Lift Car")]
        public LiftCar LiftCar { get; set; }


        /// <summary>
        /// Gets or sets IntegratedDevice
        /// </summary>
        [ManyToOne(NotEnforced = true, ColumnName = "CCTVDevice_ID")]
        [DelayLoad(true)]
        [IRDisplayName("Integrated Device")]
        public IntegratedDevice IntegratedDevice { get; set; }

    }

}
