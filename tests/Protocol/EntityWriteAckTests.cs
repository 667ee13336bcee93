using System.Threading;
using Emulator;
using IntegritiControllerEmulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// An entity write the server wants acknowledged (ControllerChannel3's sync writes) goes out with
    /// the frame's get-request flag, the flag the controller answers with a status; a plain write does not.
    /// The emulator (006) applies such a command once, whatever its sequence.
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

        [Fact]
        public void EmulatorAppliesAnAckedDeleteWithSequenceZeroOnce()
        {
            ControllerBase controller = new ControllerConfigMessage("EMU000004", "01", new StructRegistry());
            var processor = new PacketProcessor(new EmulatorController(controller));
            try
            {
                var delete = new DeleteEntitiesCommand(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS);
                var frame = new Frame(delete.Channel, WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_DELETE, 0, null) { PrimaryFlag = true };
                uint before = controller.Dbversion;

                processor.Add(new PacketToProcess(delete, frame, new PacketHeader()));
                Thread.Sleep(1000);

                Assert.Equal(before + 1, controller.Dbversion);
            }
            finally
            {
                processor.StopProcessing();
            }
        }
    }
}
