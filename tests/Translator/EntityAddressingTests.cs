using Holders;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Xunit;

namespace Security.Tests
{
    public class EntityAddressingTests
    {
        [Fact]
        public void DoorAddressResolvesBackToTheSameDoorOnItsController()
        {
            var controller = new Controller { ID = 3 };
            var door = new Door { Number = 17 };

            var address = EntityAddressing.CreateAddress(door);

            Assert.Equal(ENTITY_ENUM_T.ET_DOOR, address.EntityType);
            Assert.Equal(17, address.ItemNumber);
            Assert.Equal(NaturalKey.Create(3, EntityType.Door, 17), EntityAddressing.ResolveEntityId(address, controller, null));
        }

        [Fact]
        public void UserAddressIsItsUserRecordAndResolvesBackToTheSameUser()
        {
            var controller = new Controller { ID = 3 };
            var user = new User { Number = 5 };

            var address = EntityAddressing.CreateAddress(user);

            Assert.Equal(STRUCT_TYPE_T.STRUCT_T_USERP, address.StructType);
            Assert.Equal(5, address.ItemNumber);
            Assert.Equal(NaturalKey.Create(0, EntityType.User, 5), EntityAddressing.ResolveEntityId(address, controller, null));
        }
    }
}
