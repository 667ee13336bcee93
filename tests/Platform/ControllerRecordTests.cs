using System.IO;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Xunit;

namespace Security.Tests
{
    public class ControllerRecordTests
    {
        [Fact]
        public void AreaRecordSentInRelayPacketReadsBackEqual()
        {
            var area = new AREAP_T { Name = "Warehouse" };
            area.m_header.m_file = STRUCT_TYPE_T.STRUCT_T_AREAP;
            area.m_header.m_item = 12;
            area.m_header.m_size = (ushort)CommonCodebase.GenericStructSize(STRUCT_TYPE_T.STRUCT_T_AREAP);
            area.m_header.m_state = DB_RECORD_STATE_T.VALID;
            area.m_header.m_db_version = 4711;

            var stream = new MemoryStream();
            new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_NETWORK, CommonCodebase.ToBytes(area), false).SendToStream(stream);
            stream.Position = 0;
            var read = CommonCodebase.FromBytes<AREAP_T>(SkytunnelPacket.ReceiveFromStream(stream).PayloadData);

            Assert.Equal("Warehouse", read.Name);
            Assert.Equal(area.m_header, read.m_header);
            Assert.Equal(CommonCodebase.ToBytes(area), CommonCodebase.ToBytes(read));
        }

        [Fact]
        public void StructTypesLinkToTheirRecordEntityAndModuleTypes()
        {
            Assert.Equal(typeof(USERP_T), CommonCodebase.StructTypeT2StructT(STRUCT_TYPE_T.STRUCT_T_USERP));
            Assert.Equal(STRUCT_TYPE_T.STRUCT_T_DOORP, CommonCodebase.EntityTypeT2StructTypeT(ENTITY_ENUM_T.ET_DOOR));
            Assert.Equal(typeof(DOOR_T), CommonCodebase.EntityTypeT2EntityT(ENTITY_ENUM_T.ET_DOOR));
            Assert.Equal(MOD_TYPES_T.MOD_LT, CommonCodebase.ModTypeFromStructType(STRUCT_TYPE_T.STRUCT_T_LT_MODP));
            Assert.True(CommonCodebase.IsModuleType(STRUCT_TYPE_T.STRUCT_T_CM_MODP));
            Assert.False(CommonCodebase.IsModuleType(STRUCT_TYPE_T.STRUCT_T_AREAP));
        }

        [Fact]
        public void UnknownStructTypeHasNoSize()
        {
            Assert.Equal(0, CommonCodebase.GenericStructSize(STRUCT_TYPE_T.STRUCT_T_NONE));
            Assert.Same(StructInfo.None, StructInfo.Get(STRUCT_TYPE_T.STRUCT_T_NONE));
        }
    }
}
