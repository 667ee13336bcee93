using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// An Integriti lift car list object
    /// </summary>
    [Serializable, EntityDisplayName("Lift Car List", "Lift Car Lists"), TypeId(EntityType.LiftCarList), Table]
    public class LiftCarList : GlobalEntity, IListEntity
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LiftCarList() { }

        /// <summary>
        /// Create a lift car list with the following number
        /// </summary>
        public LiftCarList(int number) { Number = number; }

        #region IL Entity Overrides
        /// <summary>
        /// Preconstruct values
        /// </summary>
        protected override void Preconstructor()
        {
            // Runs the base preconstruction first, then sets up the car list for this entity.
            base.Preconstructor();
            // LiftCars starts as an empty list, never null, so Items and any code adding cars can
            // use it straight away. Membership is many-to-many through RefLiftCarList, keyed by
            // LiftCarList_ID.
            LiftCars = new List<LiftCar>();
        }
        /// <summary>
        /// The entity object type
        /// </summary>
        protected override EntityType EntityType { get { return EntityType.LiftCarList; } }
        #endregion

        #region Public Properties
        /// <summary>
        /// Assign the required Lift Car to this Lift Car List.   Highlight the required Lift Cars in the bottom (Not In List) field and click on the “Add” button to assign them to the List.   Once a Lift Car is in the List it will be displayed in the top ((In List) field.
        /// </summary>
        [Visibility(VisLevel.ImportExportAndFilter), ManyToMany("RefLiftCarList", LocalColumnName ="LiftCarList_ID"), IRDisplayName("Lift Cars"), IRDescription("Assign the required Lift Car to this Lift Car List.   Highlight the required Lift Cars in the bottom (Not In List) field and click on the “Add” button to assign them to the List.   Once a Lift Car is in the List it will be displayed in the top ((In List) field.")]
        public List<LiftCar> LiftCars { get; set; }
        #endregion Public Properties

        /// <summary>
        /// List of items in the list
        /// </summary>
        public System.Collections.IList Items
        {
            // Items is how the IListEntity interface exposes the list's contents without knowing
            // the item type. ItemType tells callers what each entry is.
            get
            {
                // This returns the same list object as LiftCars, not a copy. Adding to or removing
                // from Items changes LiftCars directly, and assigning a new LiftCars changes what
                // Items returns.
                return LiftCars;
            }
        }

        /// <summary>
        /// Type of the lift car list items
        /// </summary>
        public Type ItemType { get { return typeof(LiftCar); } }
    }
}
