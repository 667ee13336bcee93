/*
 * A web forwarding connection request carrying a serial number, provider type, security token and
 * protocol version.
 */
namespace IXLAVO.Skytunnel.Common.Messages
{
    public interface ISkyWebForwardingServiceConnectionRequest : IConnectionRequest<IConnectionWelcomeMessage>
    {
        string SerialNumber { get; }
        string ServiceProviderTypeName { get; }
        string SecurityToken { get; }

        string ProtocolVersion { get; }
    }
}
