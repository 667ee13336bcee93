using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;

namespace AiphonePlugin
{
    public class AiphonePluginHost : IPluginHost
    {
        public AiphonePluginHost()
        {
        }

        /// <summary>
        /// Builds a new list holding one new AiphonePluginDescription on every call.
        /// </summary>
        public List<IPluginDescription> GetPluginDescriptors()
        {
            return new List<IPluginDescription>() { new PluginDescription.AiphonePluginDescription() };
        }
    }
}
