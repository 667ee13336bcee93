/*
 * Defines a stored lift floor that belongs to a controller and is identified by a number, with its
 * table mapping given by attributes. It holds the lift system's floor ID, a many-to-one link to
 * the communication service that handles the floor, an optional area link, and two layout text
 * fields. The IR attributes supply display names, descriptions and categories for each field.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [TypeId(EntityType.Floor)]
    [EntityDisplayName("Lift Floor", "Lift Floors")]
    public class LiftFloor : ControllerEntity
    {
        /// <summary>
        /// Passes the owning controller and floor number to the base entity, while the empty
        /// constructor below leaves them for callers to set afterwards.
        /// </summary>
        public LiftFloor(Controller controller, int number)
            : base(controller, number)
        { }

        public LiftFloor()
        { }

        /// <summary>
        /// Reports Floor, matching the TypeId attribute on the class.
        /// </summary>
        protected override EntityType EntityType => EntityType.Floor;

        [IRDescription("The ID of the associated floor in the 3rd party Lift system.")]
        [IRCategory("Configuration")]
        [Column(FieldLength = 50)]
        [IRDisplayName("Floor ID")]
        public string FloorId { get; set; }

        [IRDescription("The software HLI system for the lift floor. This is typically the Communication Handler that relates to this lift's server which is either Veldadex or Schindler.")]
        [IRCategory("Configuration")]
        [ManyToOne(ColumnName = "LiftHandler_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        [IRDisplayName("Software HLI Handler")]
        public CommunicationService SoftwareHLIHandler { get; set; }     

        [IRDescription("Select an Area to be associated with this Floor if required.")]
        [IRCategory("Options")]
        [IRDisplayName("Associated Area")]
        [ManyToOne(ColumnName = "Area_ID")]
        public Area Area { get; set; }  

        /// <summary>The lift system's layout type and degree of the floor (020 LiftFloorSync makes and matches floors by them).</summary>
        [Column(FieldLength = 50)]
        public string WKCDLayoutType { get; set; }

        [Column(FieldLength = 50)]
        public string WKCDLayoutDegree { get; set; }

    }
}
