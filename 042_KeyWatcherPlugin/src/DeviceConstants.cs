namespace KeyWatcherPlugin
{
    /// <summary>
    /// Defaults of the connection settings. The session version is the settings' own
    /// [DefaultValue]; no default site name is given anywhere, so a new device names none.
    /// </summary>
    public static class DeviceConstants
    {
        public const string DEFAULT_SESSION_VERSION = "20130801";
        public const string DEFAULT_SITE_NAME = "";
    }
}

namespace IXLAVO.Integriti
{
    /// <summary>
    /// The name the description's loggers write under (its value is not in the source: the
    /// name of the host they log for).
    /// </summary>
    internal static class Consts
    {
        public const string INTEGRATION_LOG_SERVER_NAME = "Integration Server";
    }
}
