using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using IXLAVO.Integriti.Common.Qualification;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The server's credit qualification reviewer (QualificationReviewer) loads the triggers of the
    /// credit qualifications stored in PostgreSQL, and loads them again when a qualification
    /// changes.
    /// </summary>
    public class QualificationReviewerPostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public QualificationReviewerPostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        [Fact]
        public void QualificationChangeNoticeReloadsTheTriggers()
        {
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver));
            var bus = new MessageBroadcaster(manager);
            manager.Messaging = bus;
            var triggers = typeof(QualificationReviewer).GetField("qualificationTriggers", BindingFlags.Instance | BindingFlags.NonPublic);

            using (var reviewer = new QualificationReviewer(manager, null))
            {
                Assert.Empty((ICollection)triggers.GetValue(reviewer));

                // The field is written by SQL, as the ORM cannot yet send its DefaultValue column to PostgreSQL.
                CustomFieldDefinition field;
                using (ISession session = manager.GetSession())
                    field = session.GetObject<CustomFieldDefinition>(Convert.ToInt32(session.ExecuteScalar("INSERT INTO dbo.CustomFieldDefinition (Name, RowVersion, EntityTypeName, KeyIdentifier, FieldType, Mandatory, ClearOnDuplicate) VALUES ('Credits', ROW(0), 'IXLAVO.Integriti.DbObjects.User', 'credits', 0, false, false) RETURNING ID")));
                var trigger = new QualificationTrigger { EnabledMode = EnabledMode.Enabled, FilterStack = new OfTypeExpression(typeof(Review)), ChangeAmount = "1" };
                var qualification = new UserQualification
                {
                    Name = "Canteen",
                    AssociatedField = field,
                    Configuration = new CreditQualification { QualificationTriggers = new List<QualificationTrigger> { trigger }.SerializeItem() }
                };
                using (ISession session = manager.GetSession())
                    session.Save(qualification);

                bus.BroadcastMessage(new DataChangedMessage(ChangeType.Update, typeof(UserQualification).Name, qualification.ID));

                var watch = Stopwatch.StartNew();
                while (((ICollection)triggers.GetValue(reviewer)).Count == 0 && watch.Elapsed.TotalSeconds < 10)
                    Thread.Sleep(100);
                Assert.Equal(1, ((ICollection)triggers.GetValue(reviewer)).Count);
            }
        }
    }
}
