/*
 * Exposes which connection type a new connection request asks for.
 */
namespace IXLAVO.Skytunnel.Common.Messages
{
    public interface IConnectionRequest
    {
        NewConnectionRequest.ConnectionTypes ConnectionType { get; }
    }
}
