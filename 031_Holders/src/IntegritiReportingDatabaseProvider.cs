using System;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    /// <summary>
    /// Hands card reads that an access review used on to the reporting database's writer, which
    /// subscribes to CardEventInserted; with no writer attached the read is not stored.
    /// </summary>
    public static class IntegritiReportingDatabaseProvider
    {
        public static event Action<RecentCardBadgeCacheItem, Entity> CardEventInserted;

        public static void InsertPredictiveLockdownCardEvent(RecentCardBadgeCacheItem cardBadgeInfo, Entity entity)
        {
            CardEventInserted?.Invoke(cardBadgeInfo, entity);
        }
    }
}
