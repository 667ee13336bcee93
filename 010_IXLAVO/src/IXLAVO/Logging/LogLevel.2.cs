using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Logging
{
    /// <summary>
    /// Lower number means more severe: Fatal is 1 and Debug is 6.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum LogLevel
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
