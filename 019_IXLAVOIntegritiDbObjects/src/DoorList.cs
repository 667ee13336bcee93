/*
 * A door list mapped to a table that exposes its doors through a general list interface and
 * reports whether controlling it needs operator confirmation. Preconstructor creates an empty
 * Doors list, Items hands back that same list, and ItemType names Door as its element type.
 * RequiresConfirmation answers from a single stored flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [EntityDisplayName("Door List", "Door Lists")]
    [TypeId(EntityType.DoorList)]
    public class DoorList : GlobalEntity, IListEntity, IControlNeedsConfirmation
    {
        public DoorList() { }

        /// <summary>
        /// Number is inherited, not declared here.
        /// </summary>
        public DoorList(int number)
        {
            Number = number;
        }

        protected override EntityType EntityType
        {
            get { return EntityType.DoorList; }
        }

        /// <summary>
        /// Returns the Doors instance itself, so items added or removed through Items change Doors
        /// directly.
        /// </summary>
        public IList Items
        {
            get { return Doors; }
        }

        public Type ItemType
        {
            get { return typeof(Door); }
        }

        [Visibility(VisLevel.ImportExport | VisLevel.InWebInterface | VisLevel.Filter)]
        [ManyToMany("RefDoorList", LocalColumnName = "DoorList_ID")]
        [IRDisplayName("Doors")]
        [IRDescription("Assign the required Doors to this Door List.   Highlight the required Doors in the " +
             "bottom (Not In List) field and click on the “Add” button to assign them to the List.   Once a Door is in the List it will be displayed in the top ((In List) field.")]
        public List<Door> Doors { get; set; }

        /// <summary>
        /// The base setup runs first, then Doors starts empty, so Items is not null unless Doors is
        /// later set to null.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            Doors = new List<Door>();
        }

        #region Properties

        [IRCategory("Options")]
        [IRDisplayName("Requires Operator Confirmation")]
        [IRDescription("When selected, any operator attempting to control this item from an edit dialog or list context menu will need to confirm their intended action by clicking 'Yes' in the confirmation dialog.\nAdditionally, if they proceed, the time spent reading the confirmation dialog will be logged in review.")]
        [Column]
        public bool RequiresOperatorConfirmation { get; set; }

        #endregion

        /// <summary>
        /// The action argument is ignored: every kind of control gets the same answer.
        /// </summary>
        public bool RequiresConfirmation(Action action)
        {
            return RequiresOperatorConfirmation;
        }
    }
}
