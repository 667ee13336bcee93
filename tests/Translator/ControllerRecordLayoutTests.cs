using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Xunit;

namespace Security.Tests
{
    public class ControllerRecordLayoutTests
    {
        [Fact]
        public void ActionDataStaysTwelveBytesAndAnOsdpLedActionReadsBackEqual()
        {
            Assert.Equal(12, CommonCodebase.Marshal_SizeOf<ACTION_DATA_T>());

            var action = new ACTION_T();
            action.m_adata.m_osdp_reader_led_action.m_reader_index = 2;
            action.m_adata.m_osdp_reader_led_action.m_on_time_100ms.Value = 15;
            action.m_adata.m_osdp_reader_led_action.m_off_time_100ms.Value = 25;
            action.m_adata.m_osdp_reader_led_action.m_on_colour = (IR_COLOUR_T)3;
            action.m_adata.m_osdp_reader_led_action.m_flags.Mode = 2;

            var read = CommonCodebase.FromBytes<ACTION_T>(CommonCodebase.ToBytes(action));

            Assert.Equal(2, read.m_adata.m_osdp_reader_led_action.m_reader_index);
            Assert.Equal(15, read.m_adata.m_osdp_reader_led_action.m_on_time_100ms.Value);
            Assert.Equal(25, read.m_adata.m_osdp_reader_led_action.m_off_time_100ms.Value);
            Assert.Equal((IR_COLOUR_T)3, read.m_adata.m_osdp_reader_led_action.m_on_colour);
            Assert.Equal(2, read.m_adata.m_osdp_reader_led_action.m_flags.Mode);
        }

        [Fact]
        public void RecordReadDispatchNamesLeadToTheRecordTheirReaderReads()
        {
            Assert.Equal(typeof(AUXP_T), CommonCodebase.StructTypeT2StructT(STRUCT_TYPE_T.DEFINE_C2_OUTPUT_GROUP));
            Assert.Equal(typeof(MGRPP_T), CommonCodebase.StructTypeT2StructT(STRUCT_TYPE_T.NORMAL_MACRO));
            Assert.Equal(typeof(DOORP_T), CommonCodebase.StructTypeT2StructT(STRUCT_TYPE_T.DEFINE_MUST_EXIT_1_MACRO_FORM));
        }
    }
}
