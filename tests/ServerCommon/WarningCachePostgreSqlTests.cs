using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The server's warning cache stores system warnings through PostgreSQL (the entity model's
    /// schema, EntityModelPostgreSqlFixture) and merges a re-raised warning into its stored row.
    /// </summary>
    public class WarningCachePostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public WarningCachePostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        [Fact]
        public void ReRaisedWarningUpdatesItsRowAndAnotherAffectedTypeGetsItsOwn()
        {
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver));
            var cache = new WarningCache(manager);
            var site = new SiteKeyword { Name = "Main site" };
            using (ISession session = manager.GetSession())
                session.Save(site);

            var resolved = new DateTime(2026, 3, 4, 5, 6, 7);
            cache.AddOrUpdateWarning(new SystemHealthWarning(WarningType.LowDriveCapacity) { Site = site, AffectedType = "C:", Text = "low" });
            cache.AddOrUpdateWarning(new SystemHealthWarning(WarningType.LowDriveCapacity) { Site = site, AffectedType = "C:", Text = "low", ResolvedAtTime = resolved });
            cache.AddOrUpdateWarning(new SystemHealthWarning(WarningType.LowDriveCapacity) { Site = site, AffectedType = "D:", Text = "low" });

            using (ISession session = manager.GetSession())
            {
                var watch = Stopwatch.StartNew();
                while (cache.FindWarningIdsByFilter(session, Guid.Empty, WarningType.LowDriveCapacity, "D:").Count == 0 && watch.Elapsed < TimeSpan.FromSeconds(20))
                    Thread.Sleep(100);

                var onC = cache.FindWarningIdsByFilter(session, Guid.Empty, WarningType.LowDriveCapacity, "C:");
                Assert.Single(onC);
                Assert.Single(cache.FindWarningIdsByFilter(session, Guid.Empty, WarningType.LowDriveCapacity, "D:"));
                Assert.Equal(resolved, session.GetObject<SystemHealthWarning>(onC.Single()).ResolvedAtTime);
            }
        }
    }
}
