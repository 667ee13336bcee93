using Holders;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Xunit;

namespace Security.Tests
{
    public class EntityStructMapTests
    {
        [Fact]
        public void UserAndDoorResolveToTheirControllerRecordsAndBack()
        {
            Assert.Equal(STRUCT_TYPE_T.STRUCT_T_USERP, EntityStructMap.Resolve(EntityType.User).StructType);
            Assert.Equal(typeof(USERP_T), EntityStructMap.Resolve(EntityType.User).StructClrType);
            Assert.Equal(EntityType.User, EntityStructMap.Resolve(STRUCT_TYPE_T.STRUCT_T_USERP).EntityType);
            Assert.Equal(STRUCT_TYPE_T.STRUCT_T_DOORP, EntityStructMap.Resolve(EntityType.Door).StructType);
            Assert.Equal(EntityType.Door, EntityStructMap.Resolve(STRUCT_TYPE_T.STRUCT_T_DOORP).EntityType);
            Assert.Equal(EntityType.Door, EntityStructMap.Resolve(ENTITY_ENUM_T.ET_DOOR).EntityType);
        }

        [Fact]
        public void ModuleResolvesByItsModuleTypeOnBothSides()
        {
            Assert.Equal(MOD_TYPES_T.MOD_CM, EntityStructMap.Resolve(ModuleType.ControlModule).ModType);
            Assert.Equal(EntityType.ControlModule, EntityStructMap.Resolve(MOD_TYPES_T.MOD_CM).EntityType);
        }

        [Fact]
        public void KindWithoutRecordGivesUnmappedAndEntityEnumKindsAreListed()
        {
            Assert.Same(EntityStructMap.Unmapped, EntityStructMap.Resolve(EntityType.Controller));
            Assert.Contains(EntityType.Location, EntityStructMap.GetEntityTypes());
            Assert.Contains(EntityType.UserQualification, EntityStructMap.GetEntityTypes());
            Assert.DoesNotContain(EntityType.Door, EntityStructMap.GetEntityTypes());
        }

        [Fact]
        public void DoorIdBecomesAControllerAddressWithItsNumber()
        {
            long doorId = NaturalKey.Create(3, EntityType.Door, 17);
            var key = EntityStructMap.ResolveEntityLink(doorId);
            Assert.Equal(STRUCT_TYPE_T.STRUCT_T_DOORP, key.StructType);
            Assert.Equal(17, key.ItemNumber);
        }
    }
}
