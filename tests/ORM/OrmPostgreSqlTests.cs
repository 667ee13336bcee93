using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Mapping;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Starts the throw-away PostgreSQL server of tests/ORM/start-postgres.sh (127.0.0.1, port
    /// ORM_PG_PORT or 55432) unless it answers already, creates a fresh database through the ORM's
    /// driver helper and the tables of OrmWidget through its connection manager.
    /// </summary>
    public sealed class OrmPostgreSqlFixture : IDisposable
    {
        public ConnectionManager Manager { get; }
        public DriverConfiguration Driver { get; }

        public OrmPostgreSqlFixture()
        {
            string port = Environment.GetEnvironmentVariable("ORM_PG_PORT") ?? "55432";
            string script = Path.Combine(SourceDir(), "start-postgres.sh");
            using (var p = Process.Start(new ProcessStartInfo("sh", "\"" + script + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "start-postgres.sh failed");
            }

            string database = "ormtest_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Driver = new DriverConfiguration(DriverConfiguration.POSTGRESQL_str,
                "Host=127.0.0.1;Port=" + port + ";Username=postgres;Password=postgres;Database=" + database);
            Driver.Helper.EnsureDBExists();

            var orm = new ORMConfiguration(Driver);
            orm.AddTypeMapping(typeof(OrmShelf));
            orm.AddTypeMapping(typeof(OrmShelfItem));
            orm.AddTypeMapping(typeof(OrmPart));
            orm.AddTypeMapping(typeof(OrmBolt));
            orm.AddTypeMapping(typeof(OrmWidget));
            orm.AddTypeMapping(typeof(OrmGauge));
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
    public class OrmWidget : DBObject
    {
        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        public string Name { get; set; }

        [Column]
        public int Quantity { get; set; }
    }

    [Table]
    public class OrmGauge : DBObject
    {
        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        public string Label { get; set; }

        [Column]
        public short Level { get; set; }

        [Column]
        public uint Counter { get; set; }
    }

    /// <summary>The owner of an ordered composite list.</summary>
    [Table]
    public class OrmShelf : DBObject
    {
        [PrimaryKey]
        public string Code { get; set; }

        [OneToMany(PreserveOrder = true)]
        [Composition]
        public List<OrmShelfItem> Items { get; set; }
    }

    [Table]
    public class OrmShelfItem : DBObject
    {
        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        public string Label { get; set; }
    }

    [Table]
    [TypeId(1)]
    public class OrmPart : DBObject
    {
        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        public string Name { get; set; }
    }

    /// <summary>A derived type with a table of its own.</summary>
    [Table]
    [TypeId(2)]
    public class OrmBolt : OrmPart
    {
        [Column]
        public int Length { get; set; }
    }

    public class OrmPostgreSqlTests : IClassFixture<OrmPostgreSqlFixture>
    {
        private readonly OrmPostgreSqlFixture _db;

        public OrmPostgreSqlTests(OrmPostgreSqlFixture db)
        {
            _db = db;
        }

        private OrmWidget SaveNew(string name, int quantity)
        {
            var widget = new OrmWidget { ID = Guid.NewGuid(), Name = name, Quantity = quantity };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(widget);
            }
            return widget;
        }

        [Fact]
        public void CreatedSchemaHoldsTheMappedTable()
        {
            Assert.True(_db.Driver.Helper.DoesTableExist("OrmWidget"));
            Assert.Empty(_db.Manager.GetUpdateDDL());
        }

        [Fact]
        public void SavedObjectLoadsBack()
        {
            var saved = SaveNew("bolt", 3);

            using (ISession session = _db.Manager.GetSession())
            {
                var loaded = session.GetObject<OrmWidget>(saved.ID);
                Assert.Equal("bolt", loaded.Name);
                Assert.Equal(3, loaded.Quantity);
            }
        }

        [Fact]
        public void ChangedPropertyIsSaved()
        {
            var saved = SaveNew("nut", 1);

            using (ISession session = _db.Manager.GetSession())
            {
                var loaded = session.GetObject<OrmWidget>(saved.ID);
                loaded.Quantity = 7;
                session.Save(loaded);
            }

            using (ISession session = _db.Manager.GetSession())
            {
                Assert.Equal(7, session.GetObject<OrmWidget>(saved.ID).Quantity);
            }
        }

        [Fact]
        public void QueryByCriterionFindsOnlyMatches()
        {
            string tag = "q" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SaveNew(tag + "-small", 2);
            var big = SaveNew(tag + "-big", 20);

            using (ISession session = _db.Manager.GetSession())
            {
                var found = session.CreateQuery<OrmWidget>()
                    .Where(Filter.And(Filter.Like("Name", tag + "%"), Filter.Greater("Quantity", 10)))
                    .List();
                Assert.Equal(new[] { big.ID }, found.Select(w => w.ID).ToArray());
            }
        }

        private OrmShelf SaveShelf(params string[] labels)
        {
            var shelf = new OrmShelf { Code = "s" + Guid.NewGuid().ToString("N").Substring(0, 8), Items = new List<OrmShelfItem>() };
            foreach (string label in labels)
                shelf.Items.Add(new OrmShelfItem { ID = Guid.NewGuid(), Label = label });
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(shelf);
            }
            return shelf;
        }

        private string[] LoadLabels(string code)
        {
            using (ISession session = _db.Manager.GetSession())
            {
                return session.GetObject<OrmShelf>(code).Items.Select(i => i.Label).ToArray();
            }
        }

        [Fact]
        public void OrderedCompositeListKeepsItsNewOrder()
        {
            var shelf = SaveShelf("first", "second");
            Assert.Equal(new[] { "first", "second" }, LoadLabels(shelf.Code));

            using (ISession session = _db.Manager.GetSession())
            {
                var loaded = session.GetObject<OrmShelf>(shelf.Code);
                var first = loaded.Items[0];
                loaded.Items.RemoveAt(0);
                loaded.Items.Add(first);
                session.Save(loaded);
            }
            Assert.Equal(new[] { "second", "first" }, LoadLabels(shelf.Code));
        }

        [Fact]
        public void CountIgnoresTheSortOfItsQuery()
        {
            string tag = "c" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SaveNew(tag + "-a", 1);
            SaveNew(tag + "-b", 2);

            using (ISession session = _db.Manager.GetSession())
            {
                Assert.Equal(2, session.CreateQuery<OrmWidget>()
                    .Where(Filter.Like("Name", tag + "%"))
                    .OrderBy("Name", SortOrder.Ascending)
                    .Count());
            }
        }

        [Fact]
        public void LinqQueriesOnOneProviderDoNotShareCriteria()
        {
            string tag = "l" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SaveNew(tag + "-a", 1);
            SaveNew(tag + "-b", 2);

            using (ISession session = _db.Manager.GetSession())
            {
                var widgets = session.CreateLinqQuery<OrmWidget>();
                string a = tag + "-a", b = tag + "-b";
                Assert.Equal(1, Assert.Single(widgets.Where(w => w.Name == a).ToList()).Quantity);
                Assert.Equal(2, Assert.Single(widgets.Where(w => w.Name == b).ToList()).Quantity);
            }
        }

        [Fact]
        public void CollectionChangesSurviveTheXmlChangeToken()
        {
            var shelf = new OrmShelf { Code = "x1", Items = new List<OrmShelfItem> { new OrmShelfItem { ID = Guid.NewGuid(), Label = "one" } } };
            var token = (EntityChangeBase)ORMUtilities.GetEntityChanges(shelf);

            using (ISession session = _db.Manager.GetSession())
            {
                var serializer = session.CreateXMLSerializer();
                var read = (EntityChange)serializer.DeserializeChangeToken(serializer.SerializeChangeToken(token));
                var items = (CollectionChange)read.Changes.Single(c => c.PropertyName == "Items").Value;
                Assert.Equal(CollectionChangeType.Add, Assert.Single(items.Changes).ChangeType);
            }
        }

        [Fact]
        public void FilterCastToADerivedTypeFindsItsRows()
        {
            string tag = "p" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(new OrmPart { ID = Guid.NewGuid(), Name = tag + "-plain" });
                session.Save(new OrmBolt { ID = Guid.NewGuid(), Name = tag + "-long", Length = 50 });
                session.Save(new OrmBolt { ID = Guid.NewGuid(), Name = tag + "-short", Length = 5 });
            }

            using (ISession session = _db.Manager.GetSession())
            {
                var found = session.CreateQuery<OrmPart>()
                    .Where(Filter.And(Filter.Like("Name", tag + "%"), Filter.Cast(typeof(OrmBolt), Filter.Greater("Length", 10))))
                    .List();
                Assert.Equal(new[] { tag + "-long" }, found.Cast<OrmPart>().Select(p => p.Name).ToArray());
            }
        }

        private OrmGauge[] SaveGauges(string label, params (short Level, uint Counter)[] values)
        {
            var gauges = values.Select(v => new OrmGauge { ID = Guid.NewGuid(), Label = label, Level = v.Level, Counter = v.Counter }).ToArray();
            using (ISession session = _db.Manager.GetSession())
            {
                foreach (var gauge in gauges)
                {
                    session.Save(gauge);
                }
            }
            return gauges;
        }

        private Guid[] FindGauges(string label, FilterExpression filter)
        {
            using (ISession session = _db.Manager.GetSession())
            {
                return session.CreateQuery<OrmGauge>()
                    .Where(Filter.And(Filter.Equal("Label", label), filter))
                    .List().Select(g => g.ID).OrderBy(id => id).ToArray();
            }
        }

        [Fact]
        public void NoneOfExcludesEveryListedValue()
        {
            string tag = "n" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SaveNew(tag + "-a", 1);
            SaveNew(tag + "-b", 1);
            var kept = SaveNew(tag + "-c", 1);

            using (ISession session = _db.Manager.GetSession())
            {
                var found = session.CreateQuery<OrmWidget>()
                    .Where(Filter.And(Filter.Like("Name", tag + "%"), Filter.NoneOf("Name", new[] { tag + "-a", tag + "-b" })))
                    .List();
                Assert.Equal(new[] { kept.ID }, found.Select(w => w.ID).ToArray());
            }
        }

        [Fact]
        public void FiltersMatchOnNumericAndSmallintColumns()
        {
            string label = "g" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var gauges = SaveGauges(label, (3, 7u), (4, 9u));

            // A double compared with an unsigned (NUMERIC) column.
            Assert.Equal(new[] { gauges[0].ID }, FindGauges(label, Filter.Equal("Counter", 7.0)));
            // A list of 500 shorts, long enough to be sent as one array parameter.
            var levels = Enumerable.Range(0, 500).Select(i => (short)(i + 4)).ToArray();
            Assert.Equal(new[] { gauges[1].ID }, FindGauges(label, Filter.AnyOf("Level", levels)));
        }

        [Fact]
        public void LateBoundExpressionUnderANotIsCollected()
        {
            var late = new LateBoundExpression(Filter.Equal("Name", "a"), typeof(object), typeof(OrmWidget));
            var visitor = new LateBoundExpressionVisitor();
            Filter.Not(late).Accept(visitor);
            Assert.Same(late, Assert.Single(visitor.LateBoundExpressions));
        }

        [Fact]
        public void MssqlSelectGroupsBeforeItSorts()
        {
            var query = new IXLAVO.ORM.Query.SelectQuery { SortExpression = new SortExpression("Name", SortOrder.Ascending), GroupBy = new List<string> { "Name" } };
            query.AddColumn("Name");
            query.Tables.Add("OrmWidget");
            IDBDriver driver = new IXLAVO.ORM.Driver.MSSQL.MSSQLDBDriver();
            using (var command = driver.CreateSelectCommand(new IXLAVO.ORM.DDL.DDLSchema(), new System.Data.SqlClient.SqlConnection(), query))
            {
                Assert.EndsWith(" GROUP BY Name ORDER BY Name ASC", command.CommandText);
            }
        }

        [Fact]
        public void GroupedQuerySumsEachGroup()
        {
            string tag = "g" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SaveNew(tag, 2);
            SaveNew(tag, 3);

            using (ISession session = _db.Manager.GetSession())
            {
                var row = (IDictionary<string, object>)Assert.Single(session.CreateQuery<OrmWidget>()
                    .Where(Filter.Equal("Name", tag))
                    .GroupBy(new QueryColumn("Name"), new QueryColumn("Quantity", "Total", AggregateFunction.Sum)));
                Assert.Equal(5L, Convert.ToInt64(row["Total"]));
            }
        }

        [Fact]
        public void MessagingStartFailsAgainAfterAFailedStart()
        {
            var messaging = new IXLAVO.ORM.Driver.PostgreSQL.Messaging.ServiceBrokerMessaging(
                "Host=127.0.0.1;Port=1;Username=postgres;Password=postgres;Database=nodb;Timeout=2");
            Assert.ThrowsAny<Exception>(() => messaging.Start());
            Assert.ThrowsAny<Exception>(() => messaging.Start());
        }

        [Fact]
        public void DataChangedMessageFindsTheTypeByTheShortNameItsSendersWrite()
        {
            IXLAVO.ORM.Engine.ORMTypeInfo.Get(typeof(OrmWidget));
            Assert.Equal(typeof(OrmWidget), new DataChangedMessage(ChangeType.Update, typeof(OrmWidget).Name, 42).EntityType);
        }

        [Fact]
        public void BroadcastMessageReachesAStartedReceiver()
        {
            IMessagingServices messaging = _db.Manager.MessagingServices;
            var received = new System.Collections.Concurrent.BlockingCollection<Message>();
            messaging.MessageReceived += (sender, e) => received.Add(e.Message);
            messaging.Start();
            try
            {
                messaging.BroadcastMessage(new DataChangedMessage(ChangeType.Update, typeof(OrmWidget).FullName, 42));

                Assert.True(received.TryTake(out Message first, TimeSpan.FromSeconds(20)));
                var message = Assert.IsType<DataChangedMessage>(first);
                Assert.Equal(ChangeType.Update, message.ChangeType);
                Assert.Equal(typeof(OrmWidget).FullName, message.TypeName);
            }
            finally
            {
                messaging.Stop();
            }
        }

    }
}
