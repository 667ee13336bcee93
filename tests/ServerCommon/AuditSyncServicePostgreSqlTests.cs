using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The audit queue of the Skycommand user sync: UserSyncService drains it with DequeueUsers while
    /// HasPendingIds is true, loading each queued user through PostgreSQL (EntityModelPostgreSqlFixture).
    /// </summary>
    public class AuditSyncServicePostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public AuditSyncServicePostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        [Fact]
        public void DequeueUsers_TakesTheUsersOffTheQueue()
        {
            var user = new User(41) { FirstName = "Ann" };
            using (ISession session = _db.Manager.GetSession())
                session.Save(user);

            var audits = new AuditSyncService();
            audits.EnqueueId(user.ID);
            audits.EnqueueId(user.ID + 1);

            using (ISession session = _db.Manager.GetSession())
            {
                Assert.Equal(2, audits.DequeueUsers(session, 20, out List<long> ids, out List<User> users));
                Assert.Equal(new[] { user.ID, user.ID + 1 }, ids);
                Assert.Equal("Ann", users[0].FirstName);
                Assert.Null(users[1]);

                Assert.False(audits.HasPendingIds());
                Assert.Equal(0, audits.DequeueUsers(session, 20, out ids, out users));
            }
        }
    }
}
