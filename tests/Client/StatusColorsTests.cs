using System.Drawing;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    public class StatusColorsTests
    {
        [Fact]
        public void DarkBackgroundTakesBrightSetAndLightTakesDimSet()
        {
            Assert.Equal(StatusColors.GetBrightStatusColor(StatusIntensity.Off), StatusColors.GetIntensityStatusColor(StatusIntensity.Off, Color.Black));
            Assert.Equal(StatusColors.GetDimStatusColor(StatusIntensity.Off), StatusColors.GetIntensityStatusColor(StatusIntensity.Off, Color.White));
            Assert.NotEqual(StatusColors.GetBrightStatusColor(StatusIntensity.On), StatusColors.GetDimStatusColor(StatusIntensity.On));
        }

        [Fact]
        public void IntensityOutsideTheFourGivesNoColour()
        {
            Assert.Null(StatusColors.GetIntensityStatusColor(StatusIntensity.Alarm, Color.Black));
            Assert.NotNull(StatusColors.GetIntensityStatusColor(StatusIntensity.Normal, Color.White));
        }

        [Fact]
        public void ServiceOnAnUnreachableHostIsReportedNotFound()
        {
            using (var monitor = new SvgImageCache())
            {
                HostedService.ServiceState? reported = null;
                monitor.StateChanged += (sender, e) => reported = e.ServiceStatus;
                monitor.Register("NoSuchService", "nosuchhost.invalid", null, new object());
                monitor.StartAll();
                Assert.Equal(HostedService.ServiceState.NotFound, reported);
            }
        }
    }
}
