using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A fresh database on the throw-away PostgreSQL server of tests/ORM/start-postgres.sh, with the
    /// tables of 019's keyword-to-entity links created by the ORM.
    /// </summary>
    public sealed class DbObjectsPostgreSqlFixture : IDisposable
    {
        public ConnectionManager Manager { get; }
        public DriverConfiguration Driver { get; }

        public DbObjectsPostgreSqlFixture()
        {
            string port = Environment.GetEnvironmentVariable("ORM_PG_PORT") ?? "55432";
            string script = Path.Combine(SourceDir(), "..", "ORM", "start-postgres.sh");
            using (var p = Process.Start(new ProcessStartInfo("sh", "\"" + script + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "start-postgres.sh failed");
            }

            string database = "dbobjtest_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Driver = new DriverConfiguration(DriverConfiguration.POSTGRESQL_str,
                "Host=127.0.0.1;Port=" + port + ";Username=postgres;Password=postgres;Database=" + database);
            Driver.Helper.EnsureDBExists();

            var orm = new ORMConfiguration(Driver);
            orm.AddTypeMapping(typeof(KeywordEntityReference));
            Manager = orm.CreateConnectionManager();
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

    public class KeywordEntityReferenceTests : IClassFixture<DbObjectsPostgreSqlFixture>
    {
        private readonly DbObjectsPostgreSqlFixture _db;

        public KeywordEntityReferenceTests(DbObjectsPostgreSqlFixture db)
        {
            _db = db;
        }

        [Fact]
        public void LinksAreStoredInTheRefKeywordEntityTable()
        {
            Assert.True(_db.Driver.Helper.DoesTableExist("RefKeywordEntity"));
        }

        [Fact]
        public void LinksOfAKeywordAreFoundByItsID()
        {
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(new KeywordEntityReference { NavigationGroupID = 41, EntityID = 7L });
                session.Save(new KeywordEntityReference { NavigationGroupID = 41, EntityID = 0x1_0000_0005L });
                session.Save(new KeywordEntityReference { NavigationGroupID = 42, EntityID = 7L });
            }

            using (ISession session = _db.Manager.GetSession())
            {
                var found = session.CreateQuery<KeywordEntityReference>()
                    .Where(Filter.Equal(nameof(KeywordEntityReference.NavigationGroupID), 41))
                    .OrderBy(nameof(KeywordEntityReference.EntityID), SortOrder.Ascending)
                    .List();
                Assert.Equal(new[] { 7L, 0x1_0000_0005L }, found.Select(r => r.EntityID).ToArray());
            }
        }
    }
}
