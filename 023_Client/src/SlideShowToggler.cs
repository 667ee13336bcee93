using IXLAVO.Integriti.Client.UI.Docking;

namespace Client
{
    /// <summary>The Slide Show Settings button's toggle: the same slide show, switched on or off.</summary>
    internal static class SlideShowToggler
    {
        public static DockPanelSlideShowSettings Toggle(DockPanelSlideShowSettings settings)
        {
            return new DockPanelSlideShowSettings
            {
                Enabled = !settings.Enabled,
                DwellOnAlerts = settings.DwellOnAlerts,
                TimeBetweenPanelChanges = settings.TimeBetweenPanelChanges,
                PanelsToSwitch = settings.PanelsToSwitch
            };
        }
    }
}
