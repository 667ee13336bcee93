using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The Schindler lift service reads the card number a lift event carries back into a user id by
    /// the settings' mapping scheme (legacy: digits after a letter prefix; with partition: the
    /// prefix, then "controller.record"), and gives 0 for what it cannot map.
    /// </summary>
    public class SchindlerLiftUserIdTests
    {
        [Fact]
        public void CardNumbers_MapBackToUsers_ByScheme_AndUnmappableGiveZero()
        {
            var legacy = new SchindlerLiftIntegrationServiceSettings { SDLdb_UserIDMappingScheme = UserIDMappingScheme.Legacy };
            Assert.Equal(NaturalKey.Create(0, EntityType.User, 1234), SchindlerLiftService2.ParseUserId(legacy, "OT00001234"));
            Assert.Equal(0, SchindlerLiftService2.ParseUserId(legacy, "OT16777215"));
            Assert.Equal(0, SchindlerLiftService2.ParseUserId(legacy, ""));

            var partitioned = new SchindlerLiftIntegrationServiceSettings { SDLdb_UserIDMappingScheme = UserIDMappingScheme.WithPartition, SDLdb_UserIDPrefix = "FC" };
            Assert.Equal(NaturalKey.Create(12, EntityType.User, 345), SchindlerLiftService2.ParseUserId(partitioned, "FC12.345"));
            Assert.Equal(0, SchindlerLiftService2.ParseUserId(partitioned, "FC12"));
            Assert.Equal(0, SchindlerLiftService2.ParseUserId(partitioned, "FC"));
        }
    }
}
