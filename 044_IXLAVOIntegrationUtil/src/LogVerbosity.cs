/*
 * Ranks log levels from Fatal = 1 to Debug = 6, so a larger number means more detail. No member is
 * 0, so default(LogVerbosity) matches none of them.
 */
namespace IXLAVO.Integration.Util
{
    public enum LogVerbosity
    {
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Fatal")]
        Fatal = 1,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Error")]
        Error = 2,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Warning")]
        Warning = 3,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Message")]
        Message = 4,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Trace")]
        Trace = 5,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Debug")]
        Debug = 6
    }
}
