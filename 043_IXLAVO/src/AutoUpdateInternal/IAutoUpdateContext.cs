namespace AutoUpdateInternal
{
    /// <summary>
    /// Base of the older update contracts (V1 to V3); like IRPCInterface it lets RPCServer hand
    /// the update context out to clients.
    /// </summary>
    public interface IAutoUpdateContext : IXLAVO.RPC.IRPCInterface
    {
    }
}
