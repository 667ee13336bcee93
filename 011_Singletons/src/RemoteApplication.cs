using IXLAVO.RPC;

namespace Singletons
{
    /// <summary>
    /// Opens the client's RPC connections to the application server; the caller connects it.
    /// </summary>
    internal static class RemoteApplication
    {
        internal static ClientRPCConnection ConnectTo() => new ClientRPCConnection();
    }
}
