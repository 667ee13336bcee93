using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// One count of a system dimension type. A report lists one entry for each type it counts.
    /// </summary>
    public class SystemDimensionEntry
    {
        /// <summary>
        /// The type of system DimensionCountTypes whose count is returned in the Count field. <seealso cref="SystemDimensionTypes"/>
        /// </summary>
        public SystemDimensionTypes Type { get; set; }
        /// <summary>
        /// The count of the DimensionCountTypes type in the device
        /// </summary>
        public int Count { get; set; }

    }

    /// <summary>
    /// One count for a module type. A report holds a list of these, one entry for each type.
    /// </summary>
    public class ModuleEntry
    {
        /// <summary>
        /// The type of module being countered
        /// </summary>
        public ModuleTypes Type { get; set; }
        /// <summary>
        /// The count of the module type in the system
        /// </summary>
        public int Count { get; set; }
    }
}
