using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The server's sync engine (DeviceSyncManager) hands each registered sync worker the rows of its
    /// synchronised types, and their deletions, that are newer than what it has synced, and moves its
    /// high-water mark past them; rows of other types and deletions of other types are not handed on.
    /// </summary>
    public class DeviceSyncManagerTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public DeviceSyncManagerTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        class UserWorker : ISyncState
        {
            public readonly List<EntityChangeRecord> Received = new List<EntityChangeRecord>();
            public Guid SourceId { get; } = Guid.NewGuid();
            public HashSet<EntityType> SynchronisedTypes { get; } = new HashSet<EntityType> { EntityType.User };
            public HashSet<EntityStateType> SynchronisedStateTypes { get; } = new HashSet<EntityStateType>();
            public HashSet<Type> TypesToTriggerSync => null;
            public bool Disabled { get; set; }
            public int ControllerId => 0;
            public long HighestSyncedRowVersion { get; set; }
            public long HighestSyncedStateRowVersion { get; set; }
            public HashSet<int> ValidControllers { get; } = new HashSet<int>();
            public long PermissionedToOperatorId => 0;
            public void ApplyChanges(ISession session, AclFilterBuilder filterBuilder, List<EntityChangeRecord> changeRecords) => Received.AddRange(changeRecords);
        }

        [Fact]
        public void ChangedAndDeletedUsersReachTheWorkerOnceAndOtherTypesDoNot()
        {
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver));
            var engine = new DeviceSyncManager(manager);
            var worker = new UserWorker();
            engine.Register(worker);
            var user = new User(31) { FirstName = "Ann", SecondName = "Lee" };
            using (ISession session = manager.GetSession())
            {
                worker.HighestSyncedRowVersion = session.CreateLinqQuery<User>().ToList().Select(u => u.RowVersion).DefaultIfEmpty(0).Max();
                session.Save(user);
                session.Save(new SiteKeyword { Name = "Not a user" });
            }

            Assert.Equal(1, engine.SyncOnce(worker));
            Assert.Equal(user.ID, Assert.IsType<User>(worker.Received.Single().Entity).ID);
            Assert.Equal(worker.Received.Single().RowVersion, worker.HighestSyncedRowVersion);
            Assert.Equal(0, engine.SyncOnce(worker));

            using (ISession session = manager.GetSession())
            {
                session.Save(new DeletedEntity(user.ID));
                session.Save(new DeletedEntity(NaturalKey.Create(1, EntityType.Door, 5)));
            }
            worker.Received.Clear();
            Assert.Equal(1, engine.SyncOnce(worker));
            Assert.Equal(user.ID, Assert.IsType<DeletedEntity>(worker.Received.Single().Entity).ID);
        }

        [Fact]
        public void RunningEngineSyncsAWorkerOnlyOnceItAsksForIt()
        {
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver));
            var engine = new DeviceSyncManager(manager) { PollIntervalMs = 100 };
            var worker = new UserWorker { Disabled = true };
            using (ISession session = manager.GetSession())
                session.Save(new User(32) { FirstName = "Bo", SecondName = "Day" });
            engine.Register(worker);
            engine.Start();
            try
            {
                System.Threading.Thread.Sleep(500);
                Assert.Empty(worker.Received);

                engine.RequestSync(worker.SourceId);
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (worker.Received.Count == 0 && watch.Elapsed < TimeSpan.FromSeconds(10))
                    System.Threading.Thread.Sleep(50);
                Assert.Contains(worker.Received, r => r.Entity is User u && u.FirstName == "Bo");
            }
            finally
            {
                engine.Stop();
            }
        }
    }
}
