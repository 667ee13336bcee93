using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace App.Maintenance
{
    public static class DatabaseTypes
    {
        /// <summary>
        /// Where a database keeps its review (event) data: the database servers an event store can
        /// be on, and the strategies of the review store.
        /// </summary>
        public enum DatabaseType
        {
            None,
            Psql,
            Mssql,
            DST_None,
            DST_Legacy
        }
    }

    /// <summary>
    /// The review store a database is set up for, as it records it: the Settings row
    /// ReviewStorageStrategy, kept as the server's review cache keeps its settings level.
    /// </summary>
    public sealed class RealizedReviewsStore
    {
        private readonly BaseDBManager m_dbManager;

        public RealizedReviewsStore(BaseDBManager dbManager)
        {
            m_dbManager = dbManager;
        }

        /// <summary>
        /// The strategy the database records, or None when it records none.
        /// </summary>
        public DatabaseTypes.DatabaseType CheckIfStoreExixtsOk()
        {
            using (ISession session = m_dbManager.GetSession())
            {
                Settings settings = session.CreateQuery<Settings>()
                    .Where(Filter.Equal(nameof(Settings.Name), Settings.k_ReviewStorageStrategy))
                    .FirstResult();
                return settings?.Value == null ? DatabaseTypes.DatabaseType.None : (DatabaseTypes.DatabaseType)System.Convert.ToInt32(settings.Value);
            }
        }
    }
}
