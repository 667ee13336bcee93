using System.Linq;
using IXLAVO.Integriti.DbObjects.Reports;
using Xunit;

namespace Security.Tests
{
    public class ReportDefinitionTests
    {
        [Fact]
        public void DefinitionHandsOnItsConfigurationsDateRangeParameters()
        {
            var definition = new ReportDefinition { Configuration = new TimeOnSiteReport() };

            var names = definition.GetGlobalParameters().Select(p => p.Name);

            Assert.Equal(new[] { ReportDefinition.rp_StartDate, ReportDefinition.rp_EndDate }, names);
            // Without a configuration there is nothing to hand on.
            Assert.Empty(new ReportDefinition().GetGlobalParameters());
        }
    }
}
