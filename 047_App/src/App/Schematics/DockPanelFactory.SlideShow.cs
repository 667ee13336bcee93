namespace App.Schematics
{
    public partial class DockPanelFactory
    {
        /// <summary>The slide show that cycles this window's dock panels (GateKeeper's Slide Show Settings button).</summary>
        public DockPanelSlideShowController SlideShowManager { get; } = new DockPanelSlideShowController();
    }
}
