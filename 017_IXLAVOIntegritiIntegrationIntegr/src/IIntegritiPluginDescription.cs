/*
 * Extends the plugin description with an integration-key lookup and per-device assignment of the
 * Integriti API.
 */
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Common;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public interface IIntegritiPluginDescription:IPluginDescription
    {
        string RetrieveIntegrationKey();

        void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI);
    }
}
