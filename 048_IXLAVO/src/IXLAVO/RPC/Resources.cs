namespace IXLAVO.RPC
{
    /// <summary>
    /// Messages of the RPC exceptions and connection errors.
    /// </summary>
    internal static class Resources
    {
        internal const string ERR_NO_CONNECTION = "The operation requires an active RPC connection.";
        internal const string ERR_NO_SESSION = "The operation requires an active RPC session.";
        internal const string ERR_INVALID_FRAME_HEADER = "An invalid frame header was received.";
        internal const string ERR_UNRECOGNISED_NETOBJECT_ARRIVED = "An unrecognised object {0} arrived.";
    }
}
