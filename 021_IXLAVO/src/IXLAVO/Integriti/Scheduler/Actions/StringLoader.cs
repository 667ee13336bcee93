using System.Resources;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The actions' named texts, read by name from the assembly's Strings resource (not shipped, so a
    /// read stops with MissingManifestResourceException), in the scheme of the other named-text readers.
    /// </summary>
    internal static class StringLoader
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManager("IXLAVO.Integriti.Scheduler.Strings", typeof(StringLoader).Assembly));

        internal static string GetString(string name) => ResourceManager.GetString(name);

        internal static string GetString(string name, object[] args) => string.Format(GetString(name), args);
    }

    /// <summary>
    /// The older spelling of the same texts: FileStore.Strings is StringLoader's resource, KeywordList names its keys.
    /// </summary>
    internal static class FileStore
    {
        internal static ResourceManager Strings => StringLoader.ResourceManager;

        internal static class KeywordList
        {
            internal const string ReportHours = nameof(ReportHours);
            internal const string ReportMinutes = nameof(ReportMinutes);
        }
    }
}
