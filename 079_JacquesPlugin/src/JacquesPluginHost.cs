/*
 * Exposes the plugin to the host by returning a list holding one new JacquesPluginDescription on
 * every call.
 */
using IXLAVO.Integriti.Integration.Interface;
using System.Collections.Generic;
using JacquesPlugin.PluginDescription;

namespace JacquesPlugin
{
    public class JacquesPluginHost : IPluginHost
    {
        public JacquesPluginHost() { }

        public List<IPluginDescription> GetPluginDescriptors()
        {
            return new List<IPluginDescription>() { new JacquesPluginDescription() };
        }
    }
}
