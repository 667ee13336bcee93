/*
 * Remote entry point creating ClientServices and loading the SQL scripts folder.
 */
namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IClientServicesProvider : IXLAVO.RPC.IRPCInterface
    {
        ClientServices CreateClientServices();

        void Rpc_LoadSQLScriptsFolder();
    }
}
