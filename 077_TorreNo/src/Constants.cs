// The plug-in's constants, which are not in the source: the custom field key is the entity
// manager's; the wire strings of the lock system's XML are written from their names.
namespace TorreNo
{
    internal static class Constants
    {
        /// <summary>The time period custom field that holds the time-pro function.</summary>
        internal const string TIME_PRO_MODE = DormakabaEntityManager.TIME_PERIOD_PRO_FUNCTION_KEYNAME;

        internal const string ELEMENT_TYPE_OPEN_CLOSED = "OPEN_CLOSED";

        internal const string ELEMENT_TYPE_NONE = "NONE";

        internal const string DORMAKABA_PROGRAMMING_MASTER = "DORMAKABA_PROGRAMMING_MASTER";
    }
}
