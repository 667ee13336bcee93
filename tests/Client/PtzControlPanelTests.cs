using App.Schematics;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    public class PtzControlPanelTests
    {
        [Theory]
        [InlineData(PtzCommand.UpLeft)]
        [InlineData(PtzCommand.DownRight)]
        [InlineData(PtzCommand.ZoomIn)]
        [InlineData(PtzCommand.Home)]
        public void DigitalPanelTakesMovesZoomAndHome(PtzCommand command)
        {
            Assert.True(PtzControlPanel.IsSupportedCommand(command));
        }

        [Theory]
        [InlineData(PtzCommand.FocusNear)]
        [InlineData(PtzCommand.Presets)]
        [InlineData(PtzCommand.PanTilt)]
        public void DigitalPanelRefusesOtherCommands(PtzCommand command)
        {
            Assert.False(PtzControlPanel.IsSupportedCommand(command));
        }
    }
}
