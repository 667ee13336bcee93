using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Mapping;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Review rows (category and text) in a fresh database on the throw-away PostgreSQL server of
    /// tests/ORM/start-postgres.sh.
    /// </summary>
    public sealed class ReviewRowsPostgreSqlFixture : IDisposable
    {
        public ConnectionManager Manager { get; }
        public DriverConfiguration Driver { get; }

        public ReviewRowsPostgreSqlFixture()
        {
            string port = Environment.GetEnvironmentVariable("ORM_PG_PORT") ?? "55432";
            string script = Path.Combine(SourceDir(), "..", "ORM", "start-postgres.sh");
            using (var p = Process.Start(new ProcessStartInfo("sh", "\"" + script + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "start-postgres.sh failed");
            }

            Driver = new DriverConfiguration(DriverConfiguration.POSTGRESQL_str,
                "Host=127.0.0.1;Port=" + port + ";Username=postgres;Password=postgres;Database=reviewtest_" + Guid.NewGuid().ToString("N").Substring(0, 12));
            Driver.Helper.EnsureDBExists();

            var orm = new ORMConfiguration(Driver);
            orm.AddTypeMapping(typeof(OrmReviewRow));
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

    [Table]
    public class OrmReviewRow : DBObject
    {
        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        public ReviewBase.Transitions Transition { get; set; }

        [Column]
        public string Text { get; set; }
    }

    /// <summary>
    /// A review filter of the shape the client's review filter editor gives back (its categories as
    /// AnyOf on Transition, and an advanced row whose text starts with a word), run against
    /// PostgreSQL, selects exactly the review rows it names.
    /// </summary>
    public class ReviewFilterPostgreSqlTests : IClassFixture<ReviewRowsPostgreSqlFixture>
    {
        private readonly ReviewRowsPostgreSqlFixture _db;

        public ReviewFilterPostgreSqlTests(ReviewRowsPostgreSqlFixture db)
        {
            _db = db;
        }

        private OrmReviewRow Save(ReviewBase.Transitions transition, string text)
        {
            var row = new OrmReviewRow { ID = Guid.NewGuid(), Transition = transition, Text = text };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(row);
            }
            return row;
        }

        [Fact]
        public void FilterSelectsTheReviewRowsItNames()
        {
            var frontLocked = Save(ReviewBase.Transitions.DoorLock, "Front door locked");
            var frontUnlocked = Save(ReviewBase.Transitions.DoorUnlock, "Front door unlocked");
            Save(ReviewBase.Transitions.DoorTimedLock, "Front door timed lock");
            Save(ReviewBase.Transitions.DoorLock, "Back door locked");

            FilterExpression filter = Filter.And(
                Filter.AnyOf("Transition", new[] { ReviewBase.Transitions.DoorLock, ReviewBase.Transitions.DoorUnlock }),
                Filter.And(new PropertyExpression(nameof(OrmReviewRow.Text), OperatorType.StartsWith, "Front")));

            using (ISession session = _db.Manager.GetSession())
            {
                var found = session.CreateQuery<OrmReviewRow>().Where(filter).List().Select(r => r.ID).OrderBy(id => id);
                Assert.Equal(new[] { frontLocked.ID, frontUnlocked.ID }.OrderBy(id => id), found);
            }
        }
    }
}
