using IXLAVO.Integration.Util;

namespace SinePlugin
{
    /// <summary>
    /// The plug-in's own log, for lines that belong to no one device.
    /// </summary>
    internal static class PluginMain
    {
        internal static readonly LoggingOracle m_LoggingOracle = new LoggingOracle(SinePluginDescription.IntegrationName);
    }
}
