using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;

namespace TrakaPlugin
{
    /// <summary>
    /// Entry point the system loads to discover this integration's plugins.
    /// </summary>
    public class TrakaPluginHost : IPluginHost
    {
        public TrakaPluginHost()
        {
        }

        /// <summary>
        /// Returns all Plugin Descriptors supported by the PluginHost.
        /// </summary>
        /// <returns>A list of all PluginDescriptors.</returns>
        public List<IPluginDescription> GetPluginDescriptors()
        {
            // A new list and descriptor are built on every call, so callers never share state; the
            // host exposes exactly one descriptor.
            return new List<IPluginDescription>()
            {
                new TrakaPluginDescription()
            };
        }
    }
}
