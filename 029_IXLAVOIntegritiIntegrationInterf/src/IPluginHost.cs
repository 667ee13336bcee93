using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// IPluginHost gives plugins a reference to the plugin host, allowing plugins to 
    /// introspect the plugin host.
    /// </summary>
    public interface IPluginHost
    {
        /// <summary>
        /// Gets the plugin descriptors.
        /// </summary>
        /// <returns></returns>
        List<IPluginDescription> GetPluginDescriptors();
    }
}
