/*
 * Severity levels where Critical is an alias of Fatal, both 1.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public enum EventSeverity
    {
        Fatal = 1,
        Critical = Fatal,
        Error = 2,
        Warning = 3,
        Normal = 4
    }
}
