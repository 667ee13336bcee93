using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects.Controllers
{
    /// <summary>
    /// HEARTBEAT_FREQUENCY_MIN is in minutes, while the heartbeat timeout is in milliseconds with a
    /// two-minute floor.
    /// </summary>
    [Union, EntityDisplayName("Third Party Controller", "Third Party Controllers")]
    public abstract class ThirdPartyController : ControllerBase
    {
        #region Constants
        /// <summary>
        /// The minimum heartbeat frequency in minutes
        /// </summary>
        public const int HEARTBEAT_FREQUENCY_MIN = 1;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Creates an instance of the 'ThirdPartyController' - ONLY TO BE USED INTERNALLY BY THE API
        /// </summary>
        public ThirdPartyController() { }

        /// <summary>
        /// Creates an instance of the 'ThirdPartyController' object
        /// </summary>
        /// <param name="id">The database object ID</param>
        public ThirdPartyController(int id) : base(id) { }

        protected override void Preconstructor()
        {
            base.Preconstructor();

            // Default of three minutes (180000 ms), above the two-minute floor enforced by
            // HeartbeatTimeoutMSecs; set after the base preconstructor so the base default cannot
            // override it.
            HeartbeatTimeoutMSecs = (int)TimeSpan.FromMinutes(3).TotalMilliseconds;
        }
        #endregion

        #region Public Properties
        [IRDisplayName("State"),
        IRCategory("State"),
        ReadOnly(true),
        Visibility(Level = VisLevel.Default)
        ]
        public ThirdPartyControllerState State
        {
            // Returns null when the base state is not a ThirdPartyControllerState, since the cast
            // uses 'as'.
            get => base.State as ThirdPartyControllerState;

            set => base.State = value;
        }

        /// <summary>
        /// The Integrated Device defining the configuration for the connection to the third party system
        /// </summary>
        [IRDescription("The Integrated Device defining the configuration for the connection to the third party system."),
        IRDisplayName("Third Party System Device"),
        ManyToOne(CascadeDelete = CascadeType.Cascade | CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade | CascadeType.Cascade),
        Visibility(Level = VisLevel.Default_WithAutoExpand)]
        public GenericIntegratedDevice ThirdPartySystemDevice { get; set; }

        /// <summary>
        /// Indicates whether the DbObject has their own heartbeats or whether the property needs to be handled by the integration process
        /// </summary>
        public virtual bool HeartbeatManagedByIntegration
        {
            // Third-party controllers send no heartbeats of their own by default, so the
            // integration process manages them; subclasses override this when they send their own.
            get => true;
        }

        /// <summary>
        /// The amount of time in milliseconds it can be since the last modification for the object to be considered in an error state, minimum 2 minutes
        /// </summary>
        [Range(2 * 60 * 1000, int.MaxValue)]
        public override int HeartbeatTimeoutMSecs
        {
            // Clamped on read as well as write, so a stored value below two minutes still comes
            // back as 120000 ms, e.g. a stored 60000 reads as 120000.
            get => Math.Max(base.HeartbeatTimeoutMSecs, (int)TimeSpan.FromMinutes(2).TotalMilliseconds);
            // Values under two minutes are raised to 120000 ms rather than rejected, so the Range
            // attribute above never sees a smaller value set through this property.
            set => base.HeartbeatTimeoutMSecs = Math.Max(value, (int)TimeSpan.FromMinutes(2).TotalMilliseconds);
        }
        #endregion
    }
}
