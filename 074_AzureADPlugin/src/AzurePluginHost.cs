using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;

namespace AzureADPlugin
{
    public class AzurePluginHost : IPluginHost
    {
        public List<IPluginDescription> GetPluginDescriptors()
        {
            return new List<IPluginDescription>() { new AzurePluginDescription() };
        }
    }
}
