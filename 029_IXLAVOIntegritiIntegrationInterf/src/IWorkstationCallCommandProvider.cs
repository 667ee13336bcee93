/*
 * Extends ICallCommandProvider and IPluginDescription with one call start that takes a DeviceInfo
 * and a workstation host name and returns a Boolean.
 */
using System;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    public interface IWorkstationCallCommandProvider : ICallCommandProvider, IPluginDescription
    {
        Boolean InitialiseCallFromWorkstation(Interface.InterfaceTypes.DeviceInfo device, String workstationHostName);
    }
}
