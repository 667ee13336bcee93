using System.Collections.Generic;
using System.Linq;
using App.Schematics;
using DevExpress.XtraGrid;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The reference report (user to doors, door to users) lists one row per reference the server
    /// found: the selected record, the record it reaches and the way it reaches it, as the
    /// server's tracker spells the path.
    /// </summary>
    public class EntityReferenceReportTests
    {
        [Fact]
        public void EachReferenceIsARowWithItsPath()
        {
            var user = new EntityReferenceTracker(new TypedIdentifier(typeof(User), 1L), "Jo Citizen");
            var frontDoor = new EntityReferenceTracker(new TypedIdentifier(typeof(Door), 5L), "Front Door");
            var backDoor = new EntityReferenceTracker(new TypedIdentifier(typeof(Door), 6L), "Back Door");
            frontDoor.How.Add(new EntityReferenceTracker(new TypedIdentifier(typeof(PermissionGroup), 2L), "Staff") { AssociatedEntity = new EntityReferenceTracker(new TypedIdentifier(typeof(Door), 5L), "Front Door") });
            backDoor.How.Add(new EntityReferenceTracker(new TypedIdentifier(typeof(User), 1L), "Jo Citizen"));

            using (var control = new EntityReferenceReportControl())
            {
                control.LoadReferences(new List<EntityReferenceObject> { new EntityReferenceObject(user, frontDoor), new EntityReferenceObject(user, backDoor) });
                var rows = ((List<EntityReferenceReportControl.ReferenceRow>)control.Controls.OfType<GridControl>().Single().DataSource);

                Assert.Equal(2, rows.Count);
                Assert.Equal(new[] { "Front Door", "Back Door" }, rows.Select(r => r.Reference));
                Assert.All(rows, r => Assert.Equal("Jo Citizen", r.Source));
                Assert.Equal("[Staff->Front Door]", rows[0].Path);
                Assert.Equal("[Jo Citizen]", rows[1].Path);
            }
        }
    }
}
