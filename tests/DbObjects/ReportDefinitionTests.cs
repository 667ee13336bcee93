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

        [Fact]
        public void ChoosingAReportTypeStartsAConfigurationOfThatTypeAndKeepsItWhenChosenAgain()
        {
            // The report definition editor sets ReportType from its type combo.
            var definition = new ReportDefinition();

            definition.ReportType = ReportTypes.Muster;
            var configuration = Assert.IsType<MusterReportConfiguration>(definition.Configuration);
            Assert.Equal(ReportTypes.Muster, definition.ReportType);

            definition.ReportType = ReportTypes.Muster;
            Assert.Same(configuration, definition.Configuration);
        }
    }
}
