using System;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class IntegrationServerContext
    {
        /// <summary>The integration services the bridge reaches: the third-party device syncs (SyncQueue).</summary>
        public DeviceSyncQueue IntegrationServices => SyncQueue;
    }

    public partial class DatabaseManager
    {
        /// <summary>Where the integration server inserts single records (IntegrationBridge's command reviews).</summary>
        public DatabaseManager DbProvider => this;

        /// <summary>Saves one new record in its own session.</summary>
        public void InsertObject(DBObject record)
        {
            using (ISession session = GetSession())
            {
                session.Save(record);
            }
        }
    }
}
