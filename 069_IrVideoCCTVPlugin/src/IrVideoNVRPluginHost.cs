/*
 * Exposes this assembly's single IRVideo NVR plugin description to the host.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;
using IrVideoCCTVPlugin.PluginDescription;

namespace IrVideoCCTVPlugin
{
    public class IRVideoNVRPluginHost : IPluginHost
    {
        public List<IPluginDescription> GetPluginDescriptors()
        {
            // The list holds one new description instance per call.
            var descriptors = new List<IPluginDescription>
            {
                new IRVideoNVRPluginDescription() 
            };

            return descriptors;
        }
    }
}
