using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The application server's start-up step InitializeDefaults makes the system settings record
    /// in PostgreSQL when there is none, and a second start keeps the one record.
    /// </summary>
    public class DatabaseManagerDefaultsPostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public DatabaseManagerDefaultsPostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        [Fact]
        public void InitializeDefaultsMakesOneSystemSettingsRecord()
        {
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver));

            manager.InitializeDefaults();
            manager.InitializeDefaults();

            using (ISession session = manager.GetSession())
            {
                Assert.NotNull(DatabaseManager.GetSystemSettings(session));
                Assert.Single(session.CreateQuery<SystemSettings>().ToList());
            }
        }
    }
}
