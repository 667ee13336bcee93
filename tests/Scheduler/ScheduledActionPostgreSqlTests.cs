using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.ORM;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Scheduled actions that change stored entities, run against the throw-away PostgreSQL server.
    /// </summary>
    [Collection("Scheduler")]
    public class ScheduledActionPostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public ScheduledActionPostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        [Fact]
        public void SetCustomItemValueFindsTheItemByItsExternalIdAlone()
        {
            var site = new SiteKeyword { Name = "Main site" };
            var definition = new CustomItemDefinition { Name = "Door", Site = site };
            definition.Fields.Add(new CustomItemField("Mode", CustomItemFieldType.Text));
            var item = new CustomItemInstance(definition, "door-7") { Name = "Door 7", Site = site };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(site);
                session.Save(definition);
                session.Save(item);
            }
            ApplicationDbConnection.Instance = new ApplicationDbConnection(() => _db.Manager.GetSession(), new Operator(), Guid.Empty);

            new SetCustomItemValueTaskAction { CustomItemKey = "door-7", FieldKeyName = "Mode", NewValue = "locked" }.Execute(new ContextBase());

            using (ISession session = _db.Manager.GetSession())
            {
                Assert.Equal("locked", session.GetObject<CustomItemInstance>(item.ID)["Mode"]);
            }
        }
    }
}
