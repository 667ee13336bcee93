using System.Collections.Generic;
using ExacqPlugin.PluginDescription;
using IXLAVO.Integriti.Integration.Interface;

namespace ExacqPlugin
{
    public class ExacqPluginHost : IPluginHost
    {
        public ExacqPluginHost()
        {
        }
        public List<IPluginDescription> GetPluginDescriptors()
        {
            // Builds a fresh single-element list on every call, holding a new description.
            return new List<IPluginDescription>(new IPluginDescription[]
            {
               new ExacqPluginDescription()
            });
        }
    }
}
