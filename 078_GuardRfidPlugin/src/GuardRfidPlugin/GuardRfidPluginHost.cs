/*
 * Exposes the Guard RFID plugin to the host by returning a list that holds one new
 * GuardRfidPluginDescription on every call.
 */
using IXLAVO.Integriti.Integration.Interface;
using System.Collections.Generic;

namespace GuardRfidPlugin
{
    public class GuardRfidPluginHost
        : IPluginHost
    {
        public List<IPluginDescription> GetPluginDescriptors()
        {
            return new List<IPluginDescription>
            {
                new GuardRfidPluginDescription(),
            };
        }
    }
}
