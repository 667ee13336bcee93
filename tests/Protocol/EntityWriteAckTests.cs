using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// An entity write the server wants acknowledged (ControllerChannel3's sync writes) goes out with
    /// the frame's get-request flag, the flag the controller answers with a status; a plain write does not.
    /// </summary>
    public class EntityWriteAckTests
    {
        [Fact]
        public void OnlyAWriteThatRequiresAnAckCarriesTheGetRequestFlag()
        {
            var acked = new EntityRecordCommand(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS, null) { RequiresAck = true };
            var plain = new EntityRecordCommand(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS, null);

            Frame ackedFrame = new Frame(acked);

            Assert.True(ackedFrame.PrimaryFlag);
            Assert.False(ackedFrame.SecondaryFlag);
            Assert.Equal(WELLEVIO_COMMAND_T.WELLEVIO_CMD_STREAMENTITY, ackedFrame.Header.Command);
            Assert.False(new Frame(plain).PrimaryFlag);
        }
    }
}
