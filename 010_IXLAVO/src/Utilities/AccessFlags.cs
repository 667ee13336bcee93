/*
 * Access rights as bit flags, one bit each from 1 to 32, so rights combine with | and are tested
 * with &.
 */
using System;

namespace Utilities {
    [Flags]
    public enum AccessFlags {
        None = 0,
        Read = 1,
        Write = 2,
        Execute = 4,
        Delete = 8,
        Admin = 16,
        Archive = 32,
        /// <summary>
        /// All is 63, the six bits together, and a new flag must be added here or All will leave it
        /// out.
        /// </summary>
        All = AccessFlags.Read 
                              | AccessFlags.Write 
                              | AccessFlags.Execute 
                              | AccessFlags.Delete 
                              | AccessFlags.Admin 
                              | AccessFlags.Archive
    }
}
