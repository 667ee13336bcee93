/*
 * Gives the host its plugin descriptors: every call returns a new one-item list holding a fresh
 * description.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace CellGuardPlugin
{
    public class CellGuardPluginHost : IPluginHost
    {
        public List<IPluginDescription> GetPluginDescriptors()
        {
            return new List<IPluginDescription>() {new CellGuardPluginDescription() };
        }
    }
}
