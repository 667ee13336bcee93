using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Xunit;

namespace Security.Tests
{
    public class AuditRecordDescriptionTests
    {
        [Fact]
        public void DeletedAndCreatedRecords_DescribeTheObjectAndOnlyANonBlankAddress()
        {
            var deleted = new AuditRecord { ChangeType = AuditChangeType.Delete, ObjectName = "Front Door", ObjectAddress = "D1" };
            var created = new AuditRecord { ChangeType = AuditChangeType.Create, ObjectName = "Front Door", ObjectAddress = " " };

            Assert.Equal("Deleted Front Door (D1)", deleted.Description);
            Assert.Equal("Created Front Door", created.Description);
        }
    }
}
