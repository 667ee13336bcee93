using System.Linq;
using IXLAVO.Integriti.Integration.LegacyData;
using IXLAVO.Integriti.Integration.LegacyData.AttributeDetails;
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
    }
}
