using System;
using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integriti.Integration.Client
{
    /// <summary>
    /// The interface plugin that the client injects beside the plugins it loads. No description of
    /// it is part of this code, so none can be given; IntegrationManager logs the failure and goes on.
    /// </summary>
    internal static class InterfaceUtilities
    {
        public static IPluginDescription GetPluginDescription()
        {
            throw new NotSupportedException("The interface plugin is not available.");
        }
    }
}
