using IXLAVO.ORM.Driver;
using IXLAVO.Util;

namespace Holders
{
    /// <summary>
    /// Where the controller server finds its database: the key the database setup (036) saves
    /// the connection string and provider under, and the same defaults the setup offers.
    /// </summary>
    internal static class ServerCommon
    {
        internal static string IRIntegritiServiceRegistryKeyPath => IRDefaults.REG_SUBKEY_BASE;

        internal const string DefaultConnectionString = "Host=127.0.0.1;Port=5432;Username=postgres;Database=integriti";

        internal const string DefaultConnectionPlugin = DriverConfiguration.POSTGRESQL_str;
    }
}
