using System.Linq;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// 011's remote LINQ queries: every operator applied to an OrmQuery gives an OrmQuery on the same
    /// provider, so a chained query still runs through the client session.
    /// </summary>
    public class OrmQueryTests
    {
        [Fact]
        public void ChainedOperatorsStayOnTheSessionProvider()
        {
            var doors = new OrmQuery<Door>();
            IQueryable<Door> chained = doors.Where(d => d.Name == "Front").OrderBy(d => d.Name);

            Assert.IsType<OrmQuery<Door>>(chained);
            Assert.IsType<OrmQueryProvider>(doors.Provider);
            Assert.Same(doors.Provider, chained.Provider);
        }
    }
}
