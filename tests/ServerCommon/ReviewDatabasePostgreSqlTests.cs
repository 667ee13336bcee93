using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The review archive databases (ReviewDatabase): the quarter and number read back from an archive's
    /// name, and the review session over the archives' readers.
    /// </summary>
    public class ReviewDatabasePostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public ReviewDatabasePostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        [Fact]
        public void ParseQuarter_ReadsTheQuarterAndTheArchiveNumber()
        {
            FiscalQuarter quarter = FiscalQuarter.ParseQuarter("LOGS2023Q3Q2", out int number);

            Assert.Equal("LOGS2023Q3", quarter.ID);
            Assert.Equal(new DateTime(2023, 7, 1), quarter.GetStartDate());
            Assert.Equal(2, number);
        }

        [Fact]
        public void Cancel_SkipsAnArchiveWithoutReader()
        {
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver));
            using (var session = new DbSession(null, manager))
            {
                session.TrackedItems.Add(new ReviewContext(null, "LOGS2023Q3Q0", null, DateTime.MinValue, DateTime.MaxValue, null));
                session.TrackedItems.Add(new ReviewContext(null, "LOGS2023Q3Q1", null, DateTime.MinValue, DateTime.MaxValue, manager.GetSession()));

                session.Cancel();
            }
        }
    }
}
