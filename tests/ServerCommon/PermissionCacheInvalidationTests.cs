using System;
using System.Collections.Generic;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The server's permission cache (PermissionCache) drops the summaries named by another
    /// server's invalidation notice, which that server sends after saving rebuilt summaries; a
    /// notice this server sent itself leaves its cache as its own rebuild left it.
    /// </summary>
    public class PermissionCacheInvalidationTests
    {
        class SummaryService : IPermissionSummaryService
        {
            public readonly List<long> Refreshed = new List<long>();
            public bool PermissionSummaryMaintenanceEnabled => false;
            public void RefreshSummaries(IEnumerable<long> entitiesToUpdate) { lock (Refreshed) Refreshed.AddRange(entitiesToUpdate); }
            public void ClearSummaries() { }
            public void Dispose() { }
            public bool HasPermission(IPermissionContainer container, WhatAction action) => throw new NotSupportedException();
            public bool HasPermissionById(IPermissionContainer container, int areaIndex) => throw new NotSupportedException();
            public ActionAllowed EvaluateAction(IPermissionContainer container, WhatAction action, IStateOracle stateOracle) => throw new NotSupportedException();
            public Dictionary<WhatAction, WhenCondition> GetActionConditions(IPermissionContainer entity) => throw new NotSupportedException();
            public Dictionary<long, PermissionSummary> LoadSummaries(ISession session, IEnumerable<long> entityIds) => throw new NotSupportedException();
            public Dictionary<WhatAction, WhenCondition> GetActionConditions(IPermissionContainer entity, Func<long, PermissionSummary> entitySummaryFetcher) => throw new NotSupportedException();
            public Dictionary<WhatAction, WhenCondition> GetActionConditions(IPermissionContainer entity, HashSet<EntityType> entityTypesToSearch) => throw new NotSupportedException();
        }

        class Source : IValueSource
        {
            public readonly SummaryService Service = new SummaryService();
            public IPermissionSummaryService GetValue() => Service;
        }

        [Fact]
        public void NoticeFromAnotherServerDropsItsSummaries_OwnNoticeDoesNot()
        {
            var driver = new DriverConfiguration(DriverConfiguration.POSTGRESQL_str, "Host=127.0.0.1;Port=55432;Username=postgres;Password=postgres;Database=postgres");
            var manager = new DatabaseManager(ORMConfigFactory.Create(driver)) { ServerInstance = new ServerInstance { ID = Guid.NewGuid() } };
            var bus = new MessageBroadcaster(manager);
            manager.Messaging = bus;
            var source = new Source();

            var singleton = typeof(PermissionCache).GetField("_singlton", BindingFlags.Static | BindingFlags.NonPublic);
            object earlier = singleton.GetValue(null);
            PermissionCache.Initialize(manager, source);
            try
            {
                PermissionCache.Instance.Start();

                bus.BroadcastMessage(new PermissionCachesInvalidatedMessage { OriginatingServerInstance = manager.ServerInstance.ID, AffectedEntities = new List<long> { 41 } });
                bus.BroadcastMessage(new PermissionCachesInvalidatedMessage { OriginatingServerInstance = Guid.NewGuid(), AffectedEntities = new List<long> { 42 } });

                Assert.Equal(new List<long> { 42 }, source.Service.Refreshed);
            }
            finally
            {
                PermissionCache.Instance.Dispose();
                singleton.SetValue(null, earlier);
            }
        }
    }
}
