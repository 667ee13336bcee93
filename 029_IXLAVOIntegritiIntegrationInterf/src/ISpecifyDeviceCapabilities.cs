/*
 * Declares a single member that returns DeviceCapabilities for the DeviceInfo passed in.
 */
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;


namespace IXLAVO.Integriti.Integration.Interface
{
    public interface ISpecifyDeviceCapabilities
    {
        DeviceCapabilities GetDeviceCapabilities(Interface.InterfaceTypes.DeviceInfo deviceInfo);
    }
}
