/*
 * Exposes one plugin description, a new HanwhaTechwinPluginDescription, to the Integriti host
 * through the IPluginHost descriptor list.
 */
using System.Collections.Generic;
using HanwhaTechwinPlugin.PluginDescription;
using IXLAVO.Integriti.Integration.Interface;

namespace HanwhaTechwinPlugin
{
   public class HanwhaTechwinPluginHost : IPluginHost
   {
      public HanwhaTechwinPluginHost()
      {

      }
      public List<IPluginDescription> GetPluginDescriptors()
      {
         return new List<IPluginDescription> { new HanwhaTechwinPluginDescription() };
      }
   }
}
