using IXLAVO.Integriti.Integration.Common;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// The integration server's running context (IntegrationBridge, the call proxies of 030's
    /// handlers): its database manager and its plug-ins. The server that starts sets it.
    /// </summary>
    public static partial class Server
    {
        public static IntegrationServerContext ServerContext { get; set; }
    }

    public partial class IntegrationServerContext
    {
        public IntegrationServerContext(DatabaseManager dbOrmContext, PluginManager pluginLoader)
        {
            DbOrmContext = dbOrmContext;
            PluginLoader = pluginLoader;
        }

        public DatabaseManager DbOrmContext { get; }

        public PluginManager PluginLoader { get; }

        public ISession OpenSession()
        {
            return DbOrmContext.GetSession();
        }
    }
}
