using System.Linq;
using IXLAVO.Integriti.Integration.LegacyData;
using IXLAVO.Integriti.Integration.LegacyData.AttributeDetails;
using IXLAVO.Util;
using Xunit;

namespace Security.Tests
{
    public class InsightPluginDataTests
    {
        [Fact]
        public void LegacyPluginHasItsNameSchemaAndGuid()
        {
            PluginData reports = InsightPluginData.AttributeMap[3000];

            Assert.Equal("Reports", reports.PluginName);
            Assert.Equal(new[] { "v_0", "v_pres" }, reports.Details.Select(d => d.KeyName).ToArray());
            Assert.Equal("1", ((TextboxAttribute)reports.Details[1]).DefaultValue);
            Assert.Equal(3000, InsightPluginData.PluginGuidToIdMap[InsightPluginData.PluginIdToGuidMap[3000]]);
        }

        [Fact]
        public void AMobotixCommandOnPort8000IsReadBackOnPort8000()
        {
            var stored = SerializeHelper.SerializeItem<BaseCommand>(new MobotixIPRecvCommand { Port = 8000, Message = "open" });

            var command = (MobotixIPRecvCommand)SerializeHelper.DeserializeItem<BaseCommand>(stored);

            Assert.Equal(8000, command.Port);
        }
    }
}
