using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;

namespace Sentinels
{
    public class MobileCredentialPluginHost : IPluginHost
    {
        public List<IPluginDescription> GetPluginDescriptors()
        {
            // The host gets exactly one plugin description from this assembly.
            return new List<IPluginDescription>() { new MobileCredentialPlugin() };
        }
    }
}
