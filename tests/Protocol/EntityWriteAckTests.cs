using System.Linq;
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
        public void ReceivedRecordKeepsTheSizeOfTheControllersRegistry()
        {
            var key = new EntityKey(ENTITY_ENUM_T.ENTITY_DOOR, MOD_TYPES_T.MOD_TYPE_INVALID, 0, 1);
            var registry = new StructRegistry();
            registry.Add(new DirectoryRecord { FileType = key.StructType, Length = 12 });
            var sent = new EntityRecordCommand(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS, registry);
            byte[] data = { 0, 0, 0, 5, 1, 2, 3, 4, 5, 6, 7, 8 };
            sent.Records.Add(new EntityRecordCommand.EntityRecord { TheId = key, FetchData = data });
            var frame = new Frame(sent.Channel, WELLEVIO_COMMAND_T.WELLEVIO_COM_SET_BULK_DATATYPE, 0, sent.ToPayload());

            var received = Assert.IsType<EntityRecordCommand>(ProtocolMessage.Create(frame, registry));
            Assert.Equal(data, received.Records.Single().FetchData);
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
