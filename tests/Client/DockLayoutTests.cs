using System.Collections.Generic;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Util;
using Xunit;

namespace Security.Tests
{
    public class DockLayoutTests
    {
        [Fact]
        public void ALayoutWithAnAlertPanelNotYetShownSavesAndKeepsItsHideSetting()
        {
            var panels = new List<ManagedDockPanel> { new AlertViewDockPanel { HideOtherOperators = true } };
            var knownTypes = new[] { typeof(AlertViewDockPanel) };

            var xml = SerializeHelper.SerializeItem(panels, knownTypes, false);

            var loaded = Assert.IsType<AlertViewDockPanel>(Assert.Single(xml.DeserializeItem<List<ManagedDockPanel>>(knownTypes)));
            Assert.True(loaded.HideOtherOperators);
        }
    }
}
