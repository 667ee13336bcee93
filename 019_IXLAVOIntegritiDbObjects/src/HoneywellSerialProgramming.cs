/*
 * A serializable, table-mapped programming record for the HoneywellSerial automation type. It
 * stores a zone number, a point address string and a restore-on-change flag as columns.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using static IXLAVO.Quavotra.DbObjects.AutomationPrimitive;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [TypeId(AutomationType.HoneywellSerial)]
    public class HoneywellSerialProgramming : AutomationProgramming
    {
        public HoneywellSerialProgramming() { }

        /// <summary>
        /// Returns the same enum value as the TypeId attribute, so change both together.
        /// </summary>
        public override AutomationType Type => AutomationType.HoneywellSerial;

        [Column]
        [IRDisplayName("Restore On Change")]
        [IRDescription("Toggle point back to original state on trigger")]
        public bool RestoreOnChange { get; set; }

        /// <summary>
        /// Stored as a byte, so zone numbers range from 0 through 255.
        /// </summary>
        [Column]
        [IRDisplayName("Zone Number")]
        [IRDescription("")]
        public byte ZoneNumber { get; set; }

        [Column]
        [IRDisplayName("Point Address")]
        [IRDescription("")]
        public string PointAddress { get; set; }
    }
}
