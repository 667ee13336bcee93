using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace CommendPlugin
{
    /// <summary>
    /// The host and the plugin that TcpIO writes its trace through: the ones the description was
    /// initialised with.
    /// </summary>
    public static class Global
    {
        public static IHostInterface HostInterface => CommendPluginDescription.HostInterface;

        public static IPluginDescription Plugin { get; set; }

        /// <summary>
        /// The trace call TcpIO makes; the host's trace needs no plugin, so it is not passed on.
        /// </summary>
        public static void LogMessage(this IHostInterface host, IPluginDescription plugin, LoggingLevel level, string message)
        {
            host.LogMessage(level, message);
        }
    }
}
