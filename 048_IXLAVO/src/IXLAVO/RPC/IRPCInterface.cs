namespace IXLAVO.RPC
{
    /// <summary>
    /// Marks a service interface that an RPCServer may hand out; an object implementing it is
    /// passed to the client by reference (as a proxy), not by value.
    /// </summary>
    public interface IRPCInterface
    {
    }

    /// <summary>
    /// Like IRPCInterface, an object passed by reference; its own interface name is not offered to
    /// the client proxy.
    /// </summary>
    public interface IRemotableObject
    {
    }

    /// <summary>
    /// A shared object that is disposed once the last session releases it.
    /// </summary>
    public interface IRemoteDisposable : System.IDisposable
    {
    }
}
