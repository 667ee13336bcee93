/*
 * A serializable, table-mapped programming record for the IntrepidFenceInput automation type. It
 * stores the hosting module's ID and a starting and ending input number as columns.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using static IXLAVO.Quavotra.DbObjects.AutomationPrimitive;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [TypeId(AutomationType.IntrepidFenceInput)]
    public class IntrepidFenceInputProgramming : AutomationProgramming
    {
        public IntrepidFenceInputProgramming() { }

        /// <summary>
        /// Returns the same enum value as the TypeId attribute, so change both together.
        /// </summary>
        public override AutomationType Type => AutomationType.IntrepidFenceInput;
        
        /// <summary>
        /// A byte, so module IDs range from 0 through 255.
        /// </summary>
        [Column]
        [IRDisplayName("Module ID")]
        [IRDescription("The ID of the Intrepid module that hosts this input")]
        public byte ModuleID { get; set; }
        
        /// <summary>
        /// Each bound is a ushort (0 through 65535), and this class does not enforce any order
        /// between the starting and ending inputs.
        /// </summary>
        [Column]
        [IRDisplayName("Starting Input")]
        [IRDescription("")]
        public ushort StartingInput { get; set; }
        
        [Column]
        [IRDisplayName("Ending Input")]
        [IRDescription("")]
        public ushort EndingInput { get; set; }
    }
}
