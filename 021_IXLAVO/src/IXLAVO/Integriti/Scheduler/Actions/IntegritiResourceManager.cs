using System.Resources;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Named texts kept in a named resource of this assembly (e.g. "ActionTasks"); the resources are not
    /// shipped, so a read stops with MissingManifestResourceException, like StringLoader's.
    /// </summary>
    internal static class IntegritiResourceManager
    {
        public static string GetString(string resource, string name)
        {
            return new ResourceManager("IXLAVO.Integriti.Scheduler." + resource, typeof(IntegritiResourceManager).Assembly).GetString(name);
        }
    }
}
