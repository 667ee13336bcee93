using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SaltoPlugin
{
    /// <summary>The logger an importer step writes under, named by its class.</summary>
    internal static class LoggerProvider
    {
        internal static LoggingOracle GetLoggerFromClassName(string className) => new LoggingOracle(className);
    }

    /// <summary>The state holder of an instance (its connection status, whose entity side the importer reports on).</summary>
    internal static class InstanceStateHelper
    {
        internal static SaltoPersistedConnection.ConnectionStatus GetInstanceState(SaltoPersistedConnection.SaltoInstance instance) => instance.Status;
    }

    /// <summary>Logs an importer state change and reports it as the entity side's state.</summary>
    internal static class InterfaceHealthUpdater
    {
        internal static void LogAndUpdateInterfaceState(LoggingOracle logger, SaltoPersistedConnection.ConnectionStatus status, DeviceState state, string message)
        {
            logger.WriteToLog(LogLevel.Info, $"{state} {message}");
            status.SetEntityManagerState(state, message);
        }
    }
}
