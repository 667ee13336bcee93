using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;

namespace CommendPlugin
{
    public class CommendPluginHost : IPluginHost
    {
        public List<IPluginDescription> GetPluginDescriptors()
        {
            return new List<IPluginDescription>() { new CommendPluginDescription() };
        }
    }
}
