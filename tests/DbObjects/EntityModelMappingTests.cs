using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using Xunit;

namespace Security.Tests
{
    public class EntityModelMappingTests
    {
        [Fact]
        public void TheWholeEntityModelMapsAsTheProgramMapsIt()
        {
            var driver = new DriverConfiguration(DriverConfiguration.POSTGRESQL_str,
                "Host=127.0.0.1;Port=55432;Username=postgres;Password=postgres;Database=entitymapping");
            using (ConnectionManager manager = ORMConfigFactory.Create(driver).CreateConnectionManager())
            {
                Assert.NotNull(manager);
            }
        }
    }
}
