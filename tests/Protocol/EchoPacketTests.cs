using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// An echo request the server sends (CommandPacket) comes back from the message factory as an echo
    /// packet that validates and carries the same echo data.
    /// </summary>
    public class EchoPacketTests
    {
        [Fact]
        public void EchoRequestRoundTripsThroughTheMessageFactory()
        {
            var echo = new CommandPacket(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS, WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_ECHO_REQUEST);
            echo.SetEchoData("ping");

            var back = Assert.IsType<CommandPacket>(ProtocolMessage.Create(new Frame(echo)));

            Assert.True(back.Validate(), back.LastParseError);
            Assert.Equal(WELLEVIO_COMMAND_T.WELLEVIO_ECHO_REQ_T, back.Command);
            Assert.Equal(echo.EchoData, back.EchoData);
        }
    }
}
