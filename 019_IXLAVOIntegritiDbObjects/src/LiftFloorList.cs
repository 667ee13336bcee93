/*
 * Defines a numbered, global list of lift floors whose members are stored through a many-to-many
 * link table. Through IListEntity it exposes the member list and its element type to code that
 * works with list entities in general. Preconstructor starts the member list empty, so Items is
 * not null once it has run.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [TypeId(EntityType.FloorList)]
    [EntityDisplayName("Lift Floor List", "Lift Floor Lists")]
    public class LiftFloorList : GlobalEntity, IListEntity
    {
        public LiftFloorList()
        { }

        public LiftFloorList(int number)
        {
            Number = number;
        }

        protected override EntityType EntityType => EntityType.FloorList;

        /// <summary>
        /// Returns the LiftFloors object itself, so changes made through either property show in
        /// the other.
        /// </summary>
        public IList Items => LiftFloors;
        public Type ItemType => typeof(LiftFloor);

        [IRDescription("Assign the required Lift Floors to this Lift Floor List.   Highlight the required Lift Floors in the bottom (Not In List) field and click on the “Add” button to assign them to the List.   Once a Lift Floor is in the List it will be displayed in the top ((In List) field.")]
        [Visibility(VisLevel.ImportExportAndFilter)]
        [ManyToMany("RefFloorList", LocalColumnName = "LiftFloorList_ID")]
        [IRDisplayName("Lift Floors")]
        public List<LiftFloor> LiftFloors { get; set; }

        protected override void Preconstructor()
        {
            // Base setup runs first, and then the member list is replaced with a new empty one.
            base.Preconstructor();
            LiftFloors = new List<LiftFloor>();
        }

    }
}
