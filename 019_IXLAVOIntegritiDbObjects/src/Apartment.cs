/*
 * Defines an apartment entity that belongs to a controller and is mapped to a table. It links the
 * apartment to a lift floor and to intercom floor, unit and tenant numbers. Its attributes give
 * each setting a category, description and display name.
 */
using System;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    [Serializable]
    [EntityDisplayName("Apartment", "Apartments")]
    [TypeId(EntityType.Apartment)]
    public class Apartment : ControllerEntity
    {
        public Apartment() : base() { }
        /// <summary>
        /// Passes the owning controller and apartment number straight to the base constructor.
        /// </summary>
        public Apartment(Controller controller, int number) : base(controller, number) { }

        protected override EntityType EntityType { get { return IXLAVO.Integriti.DbObjects.EntityType.Apartment; } }
        /// <summary>
        /// Returns a fixed 65535, whatever the controller or number.
        /// </summary>
        public override int MaxAddressSize { get { return 65535; } }

        /// <summary>
        /// Stored through the LiftFloor_ID column, so many apartments can share one floor.
        /// </summary>
        [IRCategory("Settings")]
        [IRDescription("Select the Floor to be associated with this Apartment.")]
        [IRDisplayName("Floor")]
        [ManyToOne(ColumnName="LiftFloor_ID")]
        public LiftFloor Floor { get; set; }

        /// <summary>
        /// Held as a byte, so only 0 to 255 fit.
        /// </summary>
        [IRCategory("Settings")]
        [IRDescription("Enter the Intercom system Floor number to be associated with this Apartment.")]
        [IRDisplayName("Intercom System Floor")]
        [Column]
        public byte IntercomSystemFloor { get; set; }

        [IRCategory("Settings")]
        [IRDescription("Enter the Intercom system Unit number to be associated with this Apartment.")]
        [IRDisplayName("Intercom System Unit")]
        [Column]
        public byte IntercomSystemUnit { get; set; }

        /// <summary>
        /// Held as a ushort, so only 0 to 65535 fit.
        /// </summary>
        [IRCategory("Settings")]
        [IRDescription("Enter the Intercom system Tenant ID to be associated with this Apartment.")]
        [IRDisplayName("Intercom System Tenant ID")]
        [Column]
        public ushort IntercomSystemTenantID { get; set; }
    }
}
