/*
 * Selects whether an SSL connection authenticates as the server or the client.
 */
namespace IXLAVO.Util.SslConnection
{
    public enum EAuthenticationType
    {
        AsServer,
        AsClient
    }
}
