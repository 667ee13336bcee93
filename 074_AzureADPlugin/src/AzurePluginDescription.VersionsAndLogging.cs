// This part of the partial AzurePluginDescription: the versions it supports and the hook it subscribes
// to the host's log lines with.
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;

namespace AzureADPlugin
{
    public partial class AzurePluginDescription
    {
        /// <summary>The Integriti versions the plug-in works with: the one it requires.</summary>
        private static readonly List<int> SupportedIntegritiVersions = new List<int> { REQUIRED_VERSION_NUMBER };

        /// <summary>Writes a host log line to the plug-in's log.</summary>
        private static void LogHook(LoggingLevel level, string message)
        {
            Log.Write((LogLevel)level, message);
        }
    }
}
