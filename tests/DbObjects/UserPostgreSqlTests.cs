using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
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

        [Fact]
        public void ADoorsNumberLimitFollowsTheControllerKindAskedFor()
        {
            Assert.Equal(255, Entity.Max_Number(typeof(Door), false, true));
            Assert.Equal(65535, Entity.Max_Number(typeof(Door), false, false));
        }

        [Fact]
        public void ABlankCredentialsFilterFindsTheUsersWithoutCards()
        {
            var site = new SiteKeyword { Name = "Depot" };
            var template = new CardTemplate(2) { Name = "Depot cards" };
            var holder = new User(2) { FirstName = "Bea", SecondName = "Holder" };
            var without = new User(3) { FirstName = "Cy", SecondName = "Without" };
            var card = new Card { CardType = template, CardNumber = "4711", User = holder, Site = site };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(site);
                session.Save(template);
                session.Save(holder);
                session.Save(without);
                session.Save(card);
            }

            using (ISession session = _db.Manager.GetSession())
            {
                long[] Found(FilterExpression credentials) => session.CreateQuery<User>()
                    .Where(Filter.And(credentials, Filter.AnyOf("ID", new[] { holder.ID, without.ID })))
                    .List().Select(u => u.ID).ToArray();

                Assert.Equal(new[] { without.ID }, Found(Filter.IsNull("CredentialDescription")));
                Assert.Equal(new[] { without.ID }, Found(Filter.Equal("CredentialDescription", "")));
                Assert.Equal(new[] { holder.ID }, Found(Filter.IsNotNull("CredentialDescription")));
            }
        }

        [Fact]
        public void ACardIsFoundByItsCardDataAsShown()
        {
            var site = new SiteKeyword { Name = "Annex" };
            var template = new CardTemplate(3) { Name = "Annex cards" };
            var card = new Card { CardType = template, CardNumber = "815", Site = site, CardData = new byte[] { 0xAB, 0x12 } };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(site);
                session.Save(template);
                session.Save(card);
            }

            using (ISession session = _db.Manager.GetSession())
            {
                var found = session.CreateQuery<Card>().Where(Filter.Equal("CardDataHex", card.CardDataHex)).List();
                Assert.Equal("AB12", card.CardDataHex);
                Assert.Equal(new[] { card.ID }, found.Select(c => c.ID).ToArray());
            }
        }

        [Fact]
        public void TwoNewAlertSourcesAreSavedWithTheirOwnKeys()
        {
            var first = new IntegrationAlertSourceConfig();
            var second = new IntegrationAlertSourceConfig();
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(first);
                session.Save(second);
            }
            Assert.NotEqual(first.GetIdentity(), second.GetIdentity());
        }

        [Fact]
        public void SortingUsersByACustomFieldAddsNoRowsOfOtherValues()
        {
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(new User(40) { FirstName = "Sol", SecondName = "Sorted" });
                session.Save(new StringCustomFieldValue { FieldDefinitionID = 77, Value = "other field" });
            }

            using (ISession session = _db.Manager.GetSession())
            {
                int all = session.CreateQuery<User>().List().Count;
                Assert.Equal(all, session.CreateQuery<User>().OrderBy("78", SortOrder.Ascending).List().Count);
            }
        }

        [Fact]
        public void ACloneOfAnAreaPermissionKeepsArmAndDisarmOff()
        {
            var source = new PermissionGroupPermission { What = new Area { Number = 3 } };
            source.Arm = false;
            source.Disarm = false;
            var clone = new PermissionGroupPermission();
            clone.CloneFrom(source);
            Assert.False(clone.Arm);
            Assert.False(clone.Disarm);
        }
    }
}
