using System.Collections.Generic;

using IXLAVO.Integriti.Integration.Interface;

namespace BASIPPlugin
{
    /// <summary>
    /// Entry point that hands the host its single plugin descriptor.
    /// </summary>
    public class BASIPPluginHost : IPluginHost
    {
        public BASIPPluginHost()
        {
        }

        public List<IPluginDescription> GetPluginDescriptors()
        {
            return new List<IPluginDescription> { new BASIPPluginDescription() };
        }
    }
}
