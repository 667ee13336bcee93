using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SinePlugin
{
    /// <summary>
    /// The names this plug-in uses for the calls of <see cref="IHostInterface"/>.
    /// </summary>
    public static class HostInterfaceCalls
    {
        /// <summary>
        /// One line in the host's trace: what it is about, then the message (or exception). The two
        /// level enums share their numbers.
        /// </summary>
        public static void Log(this IHostInterface host, LogLevel level, object source, object message)
        {
            host.LogMessage((LoggingLevel)(int)level, source + ": " + message);
        }
    }
}
