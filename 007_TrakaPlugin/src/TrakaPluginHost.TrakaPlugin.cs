/*
 * Acts as the plugin host that hands out plugin descriptors; the parameterless constructor keeps
 * no state, so all the work happens in GetPluginDescriptors.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Common.Logging;
using IXLAVO.Util.ActionTasks;
using IXLAVO.Integriti.Integration.IntegritiInterface.FieldDevices;
using IXLAVO.Util.Properties;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects.Enums;
 
namespace TrakaPlugin

{
    public class TrakaPluginHost : IPluginHost
    {
        public TrakaPluginHost()
        {
           
        }
        public List<IPluginDescription> GetPluginDescriptors()
        {
            var pluginDescriptors = new List<IPluginDescription>();
            // Each call builds a new TrakaPlugin and a new one-element list, so separate calls
            // never share a descriptor instance or list.
            pluginDescriptors.Add(new TrakaPlugin());
            return pluginDescriptors;
        }
    }     
}
