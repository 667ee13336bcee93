/*
 * Copy of the six log levels that cannot be used: the Obsolete attribute with error set to true
 * makes every reference fail to compile, and EditorBrowsable hides it from completion lists.
 */
using System;
using System.ComponentModel;

namespace Utilities {
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("DO NOT USE", true)]
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum LogSeverity {
        [LocalizedDescription("Fatal")] Fatal = 1,
        [LocalizedDescription("Error")] Error = 2,
        [LocalizedDescription("Warning")] Warning = 3,
        [LocalizedDescription("Message")] Message = 4,
        [LocalizedDescription("Trace")] Trace = 5,
        [LocalizedDescription("Debug")] Debug = 6
    }
}
