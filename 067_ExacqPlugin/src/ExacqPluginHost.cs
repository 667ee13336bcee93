using System.Collections.Generic;
using PluginServices;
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
            // Builds a fresh single-element list on every call, holding the shared instance cast
            // to IPluginDescription.
            return new List<IPluginDescription>(new IPluginDescription[]
            {
               (IPluginDescription)SingletonHolder002.GetInstance()
            });
        }
    }
}
