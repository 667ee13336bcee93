using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// This is a Cabinet type entity
    /// They have named constructors
    /// </summary>
    [Serializable]
    [Table]
    [TypeId(EntityType.Locker)]
    [EntityDisplayName("Locker", "Lockers")]
    public class Locker : ControllerEntity
    {
        /// <summary>
        /// Named constructor.
        /// </summary>
        public Locker(ControllerBase controller, int number) : base(controller, number)
        {
        }

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public Locker()
        {
        }

        /// <inheritdoc/>
        protected override EntityType EntityType => EntityType.Locker;

        /// <inheritdoc/>
        public override int MaxAddressSize => 65535;        // two bytes

        /// <summary>
        /// Locks cabinet door
        /// </summary>
        [IRDisplayName("Lock Auxiliary")]
        [IRDescription("Hardware address for lock.")]
        [ManyToOne(ColumnName = "Auxiliary_ID")]
        public Auxiliary LockAux { get; set; }

        /// <summary>
        /// The Locker Bank this locker belongs to.
        /// </summary>
        [ManyToOne(ColumnName = "LockerBank_ID")]
        [IRDescription("The Locker Bank this locker belongs to.")]
        [IRDisplayName("Bank")]
        public LockerBank Bank { get; set; }

        /// <summary>
        /// Pre-constructor, will be called by base class constructors
        /// </summary>
        protected override void Preconstructor()
        {
            // Only base setup is run; Locker adds no defaults, so LockAux and Bank stay null until
            // assigned. With the two-byte address limit, valid addresses run from 0 up to 65535.
            base.Preconstructor();
        }
    }
}
