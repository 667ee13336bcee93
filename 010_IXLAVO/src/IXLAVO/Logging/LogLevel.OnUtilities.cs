/*
 * Declares six log levels numbered 1 to 6, from Fatal to Debug, each tagged with a localized
 * description that the converter on the enum can show in place of the name.
 */
using System.ComponentModel;

namespace IXLAVO.Logging {
    [TypeConverter(typeof(Utilities.DescriptionEnumConverter))]
    public enum LogLevel {
        [Utilities.LocalizedDescription("Fatal")] Fatal = 1,
        [Utilities.LocalizedDescription("Error")] Error = 2,
        [Utilities.LocalizedDescription("Warning")] Warning = 3,
        [Utilities.LocalizedDescription("Message")] Message = 4,
        [Utilities.LocalizedDescription("Trace")] Trace = 5,
        [Utilities.LocalizedDescription("Debug")] Debug = 6
    }
}
