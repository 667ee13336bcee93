using System;
using System.Diagnostics;
using System.IO;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A fresh database on the throw-away PostgreSQL server of tests/ORM/start-postgres.sh, with the
    /// whole entity model's schema created the way the servers map it (ORMConfigFactory).
    /// </summary>
    public sealed class EntityModelPostgreSqlFixture : IDisposable
    {
        public ConnectionManager Manager { get; }
        public DriverConfiguration Driver { get; }

        public EntityModelPostgreSqlFixture()
        {
            string port = Environment.GetEnvironmentVariable("ORM_PG_PORT") ?? "55432";
            string script = Path.Combine(SourceDir(), "..", "ORM", "start-postgres.sh");
            using (var p = Process.Start(new ProcessStartInfo("sh", "\"" + script + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "start-postgres.sh failed");
            }

            string database = "entitytest_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Driver = new DriverConfiguration(DriverConfiguration.POSTGRESQL_str,
                "Host=127.0.0.1;Port=" + port + ";Username=postgres;Password=postgres;Database=" + database);
            Driver.Helper.EnsureDBExists();

            Manager = ORMConfigFactory.Create(Driver).CreateConnectionManager();
            Manager.CreateSchema();
        }

        private static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = null)
        {
            return Path.GetDirectoryName(path);
        }

        public void Dispose()
        {
            Manager.Dispose();
            Driver.ReleaseDriver();
            Driver.Helper.DropDatabase(Driver.GetInitialCatalog().ToLower());
        }
    }

    public class UserPostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public UserPostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        [Fact]
        public void UserWithNamesAndPermissionGroupLoadsBack()
        {
            var group = new PermissionGroup(1) { Name = "Night staff" };
            var user = new User(1) { FirstName = "Ann", SecondName = "Mary Lee", PrimaryPermissionGroup = group };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(group);
                session.Save(user);
            }

            using (ISession session = _db.Manager.GetSession())
            {
                var loaded = session.GetObject<User>(user.ID);
                Assert.NotSame(user, loaded);
                Assert.Equal("Ann", loaded.FirstName);
                Assert.Equal("Mary Lee", loaded.SecondName);
                Assert.Equal("Ann Mary Lee", loaded.Name);
                Assert.Equal(group.ID, loaded.PrimaryPermissionGroup.ID);
                Assert.Equal("Night staff", loaded.PrimaryPermissionGroup.Name);
            }
        }

        [Fact]
        public void SaveRefusesAControllerEntityNumberAboveItsMaxAddressSize()
        {
            // With no controller the limit is 255; the number is checked before the missing controller.
            var door = new Door { Number = 256 };
            using (ISession session = _db.Manager.GetSession())
            {
                var refused = Assert.Throws<InvalidIdentityException>(() => session.Save(door));
                Assert.Contains("greater than 255", refused.Message);
            }
        }
    }
}
