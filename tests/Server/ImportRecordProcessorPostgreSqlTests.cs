using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The directory sync's record import (ImportRecordProcessor.TryImportRow) on PostgreSQL: a
    /// record no user matches becomes a new user with the mapped values,
    /// and a record imported into the user it was matched to (as the sync does by directory GUID)
    /// updates that user.
    /// </summary>
    public class ImportRecordProcessorPostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public ImportRecordProcessorPostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        private static ImportColumn Record(string firstName, string secondName)
        {
            var column = new ImportColumn { TableName = typeof(User).Name };
            column.Nodes.Add(new MappingNode(new ImportColumnMapping { PropertyName = nameof(User.FirstName) }, new List<string> { firstName }, null));
            column.Nodes.Add(new MappingNode(new ImportColumnMapping { PropertyName = nameof(User.SecondName) }, new List<string> { secondName }, null));
            return column;
        }

        [Fact]
        public void NewRecordMakesAUserAndAMatchedRecordUpdatesIt()
        {
            var site = new SiteKeyword { Name = "Directory users" };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(site);
            }
            var settings = new IntegritiMappingSettings { TypeName = typeof(User).Name, NavigationGroup = site };
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver));
            var processor = new ImportRecordProcessor(manager, manager, settings);

            using (ISession session = _db.Manager.GetSession())
            {
                Assert.True(processor.TryImportRow(Record("Zoe", "Quill"), session));
            }
            using (ISession session = _db.Manager.GetSession())
            {
                User matched = session.CreateQuery<User>().Where(Filter.Equal(nameof(User.FirstName), "Zoe")).List().Single();
                Assert.Equal("Quill", matched.SecondName);
                Assert.True(processor.TryImportRow(Record("Zoe", "Quillan"), session, matched));
            }

            using (ISession session = _db.Manager.GetSession())
            {
                User imported = session.CreateQuery<User>().Where(Filter.Equal(nameof(User.FirstName), "Zoe")).List().Single();
                Assert.Equal("Quillan", imported.SecondName);
            }
        }
    }
}
