using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The Schindler lift service (SchindlerLiftService2): it reads the card number a lift event
    /// carries back into a user id by the settings' mapping scheme (legacy: digits after a letter
    /// prefix; with partition: the prefix, then "controller.record"), giving 0 for what it cannot
    /// map, and its user-sync client reads the lift's reply frames. Sending a frame to a listener
    /// cannot run here: the frame header's format and every review the client records are hidden
    /// strings that are not shipped.
    /// </summary>
    public class SchindlerLiftServiceTests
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

        [Fact]
        public void UserSyncReply_IsReadAsThreeDigitIndex_TwoDigitType_AndPipeSeparatedFields()
        {
            // The reply the lift's user-sync port sends back for message 7: an acknowledgement
            // carrying two fields, each followed by the separator.
            Message2 reply = Message2.Parse("00710OT42|done|");
            Assert.Equal(7, reply.MsgID);
            Assert.Equal(Message2.MessageType.Ack, reply.FType);
            Assert.Equal(new[] { "OT42", "done", "" }, reply.Params);
        }
    }
}
