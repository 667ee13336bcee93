/*
 * Pairs a parent DeviceInfo with a plug-in Guid; the constructor stores both as given, with no
 * null check, and both setters stay public.
 */
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public class GetChildDevicesRequestParams
    {
        public GetChildDevicesRequestParams(DeviceInfo parent, Guid pluginId)
        {
            Parent = parent;
            PluginId = pluginId;
        }

        public DeviceInfo Parent { get; set; }
        public Guid PluginId { get; set; }
    }
}
