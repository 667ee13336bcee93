namespace IXLAVO.Integriti.Client.UI.Docking
{
    /// <summary>
    /// Name of the property area panel, which DockPanelFactory removes for operators without full
    /// system configuration access.
    /// </summary>
    public static class ViewPropertyAreaDockPanel
    {
        public const string DefaultName = "ViewPropertyAreaDockPanel";
    }
}
