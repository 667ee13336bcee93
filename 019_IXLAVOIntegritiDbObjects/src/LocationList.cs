using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A list of entities that can be used to limit a card to a certain set of entities
    /// </summary>
    [Serializable]
    [EntityDisplayName("Location List", "Location Lists")]
    [Table]
    [TypeId(EntityType.LocationList)]
    public class LocationList : GlobalEntity, IListEntity
    {
        /// <summary>
        /// Named constructor.
        /// </summary>
        public LocationList(int number)
        {
            // The number is stored only; no range or uniqueness check is made here, so callers
            // must pass a number that does not clash with another Location List.
            Number = number;
        }

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public LocationList()
        {
        }

        ///<inheritdoc/>
        [IRDescription("Assign the required Entity to this Location List.   Highlight the required Entities in the bottom (Not In List) field and click on the “Add” button to assign them to the List.  Once an Entity is in the List it will be displayed in the top ((In List) field.")]
        [ManyToMany("RefLocationList", LocalColumnName = "LocationList_ID")]
        [Visibility(VisLevel.ImportExportAndFilter)]
        [TypeFilter(typeof(Area), typeof(Location))]
        [IRDisplayName("Entities")]
        public List<Entity> Entities { get; set; }

        ///<inheritdoc/>
        [TypeFilter(typeof(Area), typeof(Location))]
        public IList Items => Entities;

        ///<inheritdoc/>
        public Type ItemType { get { return typeof(Entity); } }

        /// <summary>
        /// Pre-constructor, will be called by base class constructors
        /// </summary>
        protected override void Preconstructor()
        {
            // The base setup runs first so any state it creates is in place before the entity list
            // is assigned.
            base.Preconstructor();
            // Entities starts as an empty list so Items never returns null for a new list; base
            // constructors call this before the constructor body, so the list exists even when the
            // parameterless constructor is used. Only Area and Location entries are offered, per
            // the type filters.
            Entities = new List<Entity>();
        }

        /// <inheritdoc/>
        protected override EntityType EntityType => EntityType.LocationList;
    }
}
