using IXLAVO.Integration.Util;

namespace QRCodeCredentialPlugin
{
    /// <summary>Defaults of a new configuration: the log level it starts with, as other plug-ins' settings do.</summary>
    internal static class ConfigurationHelper
    {
        public static void Initialize(QRCodeGeneratorConfiguration configuration, LogVerbosity logVerbosity)
        {
            configuration.LogVerbosity = logVerbosity;
        }
    }
}
