/*
 * Exposes the plugin to the host by returning a fresh list holding one IxdalinPluginDescription on
 * every call.
 */
using IxdalinPlugin.PluginDescription;
using IXLAVO.Integriti.Integration.Interface;
using System.Collections.Generic;

namespace IxdalinPlugin
{
    public class IxdalinPluginHost: IPluginHost
    {
        

        public List<IPluginDescription> GetPluginDescriptors()
        {
            var plugins = new List<IPluginDescription> { new IxdalinPluginDescription() };

            return plugins;
        }
    }
}
