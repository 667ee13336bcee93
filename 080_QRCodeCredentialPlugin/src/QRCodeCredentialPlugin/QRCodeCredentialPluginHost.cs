using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;

namespace QRCodeCredentialPlugin
{
    public class QRCodeCredentialPluginHost : IPluginHost
    {
        public List<IPluginDescription> GetPluginDescriptors()
        {
            return new List<IPluginDescription>() { new QRCodeCredentialPluginDescription() };
        }
    }
}
