using LogLevel = IXLAVO.Logging.LogLevel;

namespace SinePlugin
{
    /// <summary>
    /// The plug-in announces under its integration's message name that it is loaded (Initialize) and
    /// gone (Unload). No part of the system listens for these messages, so they are logged.
    /// </summary>
    internal static class EventQueue
    {
        public static void BroadcastMessage(string messageName, string pluginName)
        {
            PluginMain.m_LoggingOracle.WriteToLog(LogLevel.Debug, pluginName + " loaded (" + messageName + ")");
        }

        public static void UnicastMessageHandler(string messageName, string pluginName)
        {
            PluginMain.m_LoggingOracle.WriteToLog(LogLevel.Debug, pluginName + " unloaded (" + messageName + ")");
        }
    }

    internal static class IPCMessages
    {
        public static string GetMessageName(string integrationName)
        {
            return integrationName;
        }
    }
}
