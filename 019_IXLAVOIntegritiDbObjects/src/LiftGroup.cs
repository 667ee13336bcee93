using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.Collections.Generic;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// An Integriti lift group object
    /// </summary>
    [Serializable, EntityDisplayName("Lift Group", "Lift Groups"), TypeId(EntityType.LiftGroup), Table]
    public class LiftGroup : ControllerEntity
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LiftGroup() { }

        /// <summary>
        /// Create a lift group with the given number
        /// </summary>
        public LiftGroup(Controller controller, int number) : base(controller, number) { }

        #region Iridium Overrides
        /// <summary>
        /// Preconstruct values
        /// </summary>
        protected override void Preconstructor()
        {
            // Runs the base preconstruction before the mapping list is assigned here.
            // EmsFloorMappings starts as an empty list rather than null, so code that reads or
            // adds mappings can skip a null check. If the stored record has no mappings, the list
            // simply stays empty.
            base.Preconstructor();
            // The mapping list is a composition: the mappings belong to this group and are loaded
            // through the EmsFloorMappings_ID column. A NumberOfFloors of zero means the count
            // comes from the largest EMS floor number in this list.
            EmsFloorMappings = new List<EMSFloorMapping>();
        }
        /// <summary>
        /// The entity object type
        /// </summary>
        protected override EntityType EntityType { get { return EntityType.LiftGroup; } }

        #endregion

        #region Public Properties
        /// <summary>
        /// Rise to send to an ems system for lifts in this group
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand), IRDescription("Rise to send to an ems system for lifts in this group"), IRDisplayName("EMS Rise"), Column, IRCategory("Settings")]
        public byte EMSRise { get; set; }

        /// <summary>
        /// Group to send to an ems system for lifts in this group
        /// </summary>
        [IRDescription("Group to send to an ems system for lifts in this group"), IRDisplayName("EMS Group"), IRCategory("Settings"), Column]
        public byte EMSGroup { get; set; }

        /// <summary>
        /// Number of floors in this group (if left as zero, the largest EMS floor number will be used)
        /// </summary>
        [Column, IRDescription("Number of floors in this group (if left as zero, the largest EMS floor number will be used)"), IRCategory("Settings"), IRDisplayName("Number of Floors")]
        public byte NumberOfFloors { get; set; }
        /// <summary>
        /// Floor mapping to send to an ems system for lifts in this group
        /// </summary>
        [IRDisplayName("EMS Floor Mappings"), OneToMany(ColumnName = "EmsFloorMappings_ID"), Visibility(VisLevel.Default_WithAutoExpand), Composition]
        public List<EMSFloorMapping> EmsFloorMappings { get; set; }
        #endregion
    }
}
