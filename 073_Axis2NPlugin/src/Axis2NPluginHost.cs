/*
 * Exposes the plugin to the host through IPluginHost. Each call to GetPluginDescriptors builds a
 * new list holding a single Axis2NPluginDescription, so changing the returned list does not affect
 * later calls.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;
using Axis2NPlugin.PluginDescription;

namespace Axis2NPlugin
{
    public class Axis2NPluginHost : IPluginHost
    {
        #region IPluginHost Members

        public List<IPluginDescription> GetPluginDescriptors()
        {
            var retList = new List<IPluginDescription>()
                          {
                              new Axis2NPluginDescription()
                          };
            return retList;
        }

        #endregion IPluginHost Members
    }
}
