namespace JacquesPlugin.Properties
{
    /// <summary>
    /// The plug-in's resource texts, which are not in the source: written from their names.
    /// </summary>
    internal static class Resources
    {
        internal static string ServerStatusOffline => "Server Status Offline";
    }
}
