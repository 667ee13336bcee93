using System.Linq;
using Emulator;
using IntegritiControllerEmulator.review;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A review packet the emulator builds (ReviewBuilder.GetSubpkt) is decoded by 012's message
    /// factory into the ReviewRequest the controller server takes its reviews from.
    /// </summary>
    public class EmulatorReviewDecodeTests
    {
        [Fact]
        public void EmulatorReviewPacketDecodesToReviewRequest()
        {
            var manager = new ControllerManager();
            ControllerBase controller = manager.AddController("EMU00003", false);
            var builder = new ReviewBuilder(controller, null);
            var reader = new ENTITY_T { m_type = ENTITY_ENUM_T.ENTITY_DOOR, m_num = 1 };
            builder.AddUserCardAccessIn(new USERID_T(), reader, reader);
            builder.AddUserCardAccessOutDeny(new USERID_T(), reader, reader);

            WELLEVIO_REVIEW_CMD_T packet = builder.GetSubpkt(7);
            byte[] bytes = CommonCodebase.ToBytes(packet);
            var frame = new Frame(packet.m_header.m_channel, packet.m_header.m_command, packet.m_header.m_sequence,
                bytes.Skip(SubPacket.HeaderSize).ToArray());

            var request = Assert.IsType<ReviewRequest>(ProtocolMessage.Create(frame));
            Assert.Equal(2, request.Records.Count);
        }
    }
}
