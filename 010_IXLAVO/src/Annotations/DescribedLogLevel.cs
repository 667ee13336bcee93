/*
 * Log levels from Fatal (1) to Debug (6), each with a display description that the enum type
 * converter uses. The Obsolete attribute with true makes any reference to the enum a compile
 * error.
 */
using System;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace Annotations
{
    [Obsolete("DO NOT USE", true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DescribedLogLevel
    {
        [IRDescription("Fatal")]
        Fatal = 1,
        [IRDescription("Error")]
        Error = 2,
        [IRDescription("Warning")]
        Warning = 3,
        [IRDescription("Message")]
        Message = 4,
        [IRDescription("Trace")]
        Trace = 5,
        [IRDescription("Debug")]
        Debug = 6,
    }
}
