using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Driver;
using Singletons;

namespace Holders
{
    /// <summary>
    /// The controller server's database driver: 020's schema manager over the configured
    /// connection, handing out the server's own data store (ActorCacheStore).
    /// </summary>
    internal sealed class DriverConnection : IntegritiSchemaManager
    {
        public DriverConnection(DriverConfiguration driverConfig) : base(driverConfig)
        {
        }

        protected override DatabaseManager CreateDBManager()
        {
            return new ActorCacheStore(ORMConfigFactory.Create(DriverConfig));
        }

        public IXLAVO.ORM.BaseDBManager CreateDataStore()
        {
            return GetDBManager();
        }

        public DriverDBHelper.DBCompatibility CheckCompatibility()
        {
            return GetDatabaseCompatiblilty();
        }
    }
}
