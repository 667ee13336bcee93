namespace App.Schematics
{
    /// <summary>
    /// The dashboard that the module dashboard panel opens for a controller (ModuleType.ControlModule):
    /// the module dashboard's status items and pages.
    /// </summary>
    public class ControllerDashboardControl : ModuleDashboardControl
    {
    }
}
