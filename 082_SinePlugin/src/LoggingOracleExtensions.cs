using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SinePlugin
{
    /// <summary>
    /// The log lines the connection manager writes about its cached connections, at debug level.
    /// </summary>
    public static class LoggingOracleExtensions
    {
        public static void LogAction(this LoggingOracle logger, string message)
        {
            logger.WriteToLog(LogLevel.Debug, message);
        }

        public static void LogAction(this LoggingOracle logger, DeviceInfo device, string address, string details)
        {
            logger.WriteToLog(LogLevel.Debug, device.Name + " (" + address + "): " + details);
        }

        public static void LogConnectionCreated(this LoggingOracle logger, DeviceInfo device, string address)
        {
            logger.WriteToLog(LogLevel.Debug, "Connection created for " + device.Name + " on " + address);
        }

        public static void LogDebugMessage(this LoggingOracle logger, string message, DeviceInfo device)
        {
            logger.WriteToLog(LogLevel.Debug, device.Name + ": " + message);
        }
    }
}
