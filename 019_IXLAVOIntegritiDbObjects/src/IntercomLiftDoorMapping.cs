/*
 * Persisted record that links a byte call location and a ushort entrance station ID to one door
 * and up to four lift cars, each reference stored in the column named in its ManyToOne attribute.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.ComponentModel;
using Newtonsoft.Json;

using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// ExpandableObjectConverter lets property grids expand this object's properties in place.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Table()]
    public class IntercomLiftDoorMapping : DBObject
    {
        public IntercomLiftDoorMapping() { }

        [Browsable(false)]
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }

        [IRDisplayName("Call Location")]
        [Column]
        [ReadOnly(true)]
        public byte CallLocation { get; set; }

        [IRDisplayName("Door to Unlock")]
        [ManyToOne(ColumnName = "IntercomCTMapDoor_ID")]
        public Door Door { get; set; }

        [IRDisplayName("Lift 1 to De-secure")]
        [ManyToOne(ColumnName = "IntercomCTMapLiftCar1_ID")]
        public LiftCar LiftCar1 { get; set; }

        [IRDisplayName("Lift 2 to De-secure")]
        [ManyToOne(ColumnName = "IntercomCTMapLiftCar2_ID")]
        public LiftCar LiftCar2 { get; set; }

        [IRDisplayName("Lift 3 to De-secure")]
        [ManyToOne(ColumnName = "IntercomCTMapLiftCar3_ID")]
        public LiftCar LiftCar3 { get; set; }

        [IRDisplayName("Lift 4 to De-secure")]
        [ManyToOne(ColumnName = "IntercomCTMapLiftCar4_ID")]
        public LiftCar LiftCar4 { get; set; }

        [IRDisplayName("Entrance Station ID")]
        [Column()]
        public ushort EntranceStationID { get; set; }

        public override string ToString()
        {
            // Each reference that is set adds two spaces and then its text, so a door plus
            // LiftCar2 gives "  D  L2", and all-null references give "".
            string str = "";
            if (Door != null)
                str += "  " + Door.ToString();
            if (LiftCar1 != null)
                str += "  " + LiftCar1.ToString();
            if (LiftCar2 != null)
                str += "  " + LiftCar2.ToString();
            if (LiftCar3 != null)
                str += "  " + LiftCar3.ToString();
            if (LiftCar4 != null)
                str += "  " + LiftCar4.ToString();
            return str;
        }
    }
}
