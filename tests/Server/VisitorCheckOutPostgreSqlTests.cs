using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Checking a visitor out (VisitorService.CheckOutVisitor, the server side of the visitor
    /// proxy's CheckOut) in PostgreSQL: the visit gets its check-out time and the visitor is
    /// handled as the visit's configuration says.
    /// </summary>
    public class VisitorCheckOutPostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public VisitorCheckOutPostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        [Fact]
        public void CheckOutEndsTheVisitDisablesTheVisitorAndTakesBackTheCard()
        {
            // The repeat-visitor field is written by SQL: the ORM cannot yet send its DefaultValue column
            // (dbo.object_list_tbltype) to PostgreSQL.
            CustomFieldDefinition field;
            using (ISession session = _db.Manager.GetSession())
            {
                object id = session.ExecuteScalar("INSERT INTO dbo.CustomFieldDefinition (Name, RowVersion, EntityTypeName, KeyIdentifier, FieldType, Mandatory, ClearOnDuplicate) VALUES ('Badge', ROW(0), 'IXLAVO.Integriti.DbObjects.User', 'badge', 0, false, false) RETURNING ID");
                field = session.GetObject<CustomFieldDefinition>(Convert.ToInt32(id));
            }
            var site = new SiteKeyword { Name = "Head office" };
            var group = new PermissionGroup(1) { Name = "Visitors" };
            var host = new User(1) { FirstName = "Hugh", SecondName = "Host" };
            var visitor = new User(2) { FirstName = "Vera", SecondName = "Visitor", IsVisitor = true, PrimaryPermissionGroup = group };
            var card = new Card { CardNumber = "4711", User = visitor, Site = site };
            visitor.Cards.Add(card);
            var configuration = new VisitorManagementConfiguration
            {
                CustomField = field,
                PermissionsGroup = group,
                CardCheckoutOptions = VisitorManagementConfiguration.CardOptionsOnCheckout.Remove,
            };
            var visit = new VisitorManagerVisit
            {
                HostUser = host,
                Visitor = visitor,
                AssociatedVisitConfiguration = configuration,
                ScheduledArrivalTime = DateTimeOffset.Now.AddHours(-1),
                ScheduledDepatureTime = DateTimeOffset.Now.AddHours(1),
                CheckInTime = DateTimeOffset.Now.AddMinutes(-30),
            };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(site);
                session.Save(group);
                session.Save(host);
                session.Save(visitor);
                session.Save(card);
                session.Save(configuration);
                session.Save(visit);
            }

            var service = new VisitorService(new DatabaseManager(ORMConfigFactory.Create(_db.Driver)));
            var reply = service.CheckOutVisitor(visit.ID, null);

            Assert.True(reply.Success, reply.ErrorMessage);
            using (ISession session = _db.Manager.GetSession())
            {
                Assert.NotNull(session.GetObject<VisitorManagerVisit>(visit.ID).CheckOutTime);
                var checkedOut = session.GetObject<User>(visitor.ID);
                Assert.True(checkedOut.Disabled);
                Assert.Null(checkedOut.PrimaryPermissionGroup);
                Assert.Empty(checkedOut.Cards);
                Assert.NotNull(session.GetObject<Card>(card.ID));
            }
        }

        [Fact]
        public void DefaultsForANewVisitApplyWhileAHostDefaultHasNoHostYet()
        {
            var configuration = new VisitorManagementConfiguration
            {
                Properties = new System.Collections.Generic.List<VisitorManagementDefaultProperties>
                {
                    new VisitorManagementDefaultProperties { PropertyName = "SecondName", DefaultType = VisitorManagementDefaultProperties.VisitorDefaultPropertiesType.InheritHost, SetOn = VisitorManagementDefaultProperties.VisitorDefaultSetOn.Saved },
                    new VisitorManagementDefaultProperties { PropertyName = "FirstName", NewValueUI = "Guest", SetOn = VisitorManagementDefaultProperties.VisitorDefaultSetOn.Saved },
                },
            };

            // As ApplyVisitorDefaults builds the new visit that a client then fills in.
            var visit = VisitorService.CreateVisitFromDefaults(configuration, VisitorManagementDefaultProperties.VisitorDefaultSetOn.Saved);

            Assert.Equal("Guest", visit.Visitor.FirstName);
        }
    }
}
