/*
 * Remote login: authenticates with given parameters and reads server information.
 */
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface ILogin : IRPCInterface
    {
        LoginResult Authenticate(LoginParameters loginParameters);
        ServerInformation GetServerInfo();
    }
}
