using Holders;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Xunit;

namespace Security.Tests
{
    public class TypeMapperTests
    {
        [Fact]
        public void UserAndDoorMapToTheirControllerRecordsAndBack()
        {
            Assert.Equal(typeof(USERP_T), TypeMapper.GetPlatformType(typeof(User)));
            Assert.Equal(typeof(DOORP_T), TypeMapper.GetPlatformType(typeof(Door)));
            Assert.Equal(typeof(User), TypeMapper.GetDbObjectType(typeof(USERP_T)));
            Assert.Equal(typeof(Door), TypeMapper.GetDbObjectType(typeof(DOORP_T)));
        }

        [Fact]
        public void TypesOutsideTheMapGiveNull()
        {
            Assert.Null(TypeMapper.GetPlatformType(typeof(string)));
            Assert.Null(TypeMapper.GetDbObjectType(typeof(User)));
        }
    }
}
