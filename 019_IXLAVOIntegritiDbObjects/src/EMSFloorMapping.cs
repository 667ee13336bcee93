/*
 * Stores one mapping from an EMS floor number, plus a rear-door flag, to a lift floor as a table
 * row whose ID the database generates. IsEquivilentTo compares two mappings by content and ignores
 * ID.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class EMSFloorMapping : DBObject
    {
        public EMSFloorMapping()
        {
        }

        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }

        [Column]
        [IRDisplayName("EMS Floor Number")]
        public int EMSFloorNumber { get; set; }

        [IRDisplayName("Lift Floor")]
        [ManyToOne(ColumnName = "FloorID")]
        public LiftFloor  LiftFloor { get; set; }

        [Column]
        [IRDisplayName("Is Rear Door")]
        public bool IsRearDoor { get; set; }

        /// <summary>
        /// rhs must not be null. Because ID is skipped, an unsaved copy can match a saved row.
        /// </summary>
        public bool IsEquivilentTo(EMSFloorMapping rhs) 
        {
            if (EMSFloorNumber != rhs.EMSFloorNumber || IsRearDoor != rhs.IsRearDoor)
            {
                return false;
            }

            // A missing lift floor counts as ID 0, so two mappings without floors match.
            var leftFloorID = LiftFloor == null ? 0 : LiftFloor.ID;
            var rightFloorID = rhs.LiftFloor == null ? 0 : rhs.LiftFloor.ID;

            if (leftFloorID != rightFloorID)
            {
                return false;
            }

            return true;
        }
    }
}
