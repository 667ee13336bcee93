using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Handling of <c>IntegratedDeviceControllerAction</c>s
    /// </summary>
    /// <remarks>
    /// A plugin that supports <c>ControllerAction</c>s must implement this interface
    /// </remarks>
    public interface IControllerActionInvoker
    {
        /// <summary>
        /// Invokes the controller action.
        /// </summary>
        /// <param name="device">The device details to act on.</param>
        /// <param name="action">The action.</param>
        /// <returns>The FlexiCommandId property is valid if this method returns FlexiCommand. It is the number of the command
        /// being invoked.</returns>
        int InvokeControllerAction(DeviceInfo device, IntegratedDeviceControllerAction action);
        /// <summary>
        /// Gets the supported controller action types based on the device type
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <returns></returns>
        List<System.ValueTuple<IntegratedDeviceControllerActionType, string>> GetSupportedControllerActionTypes(ushort entityType);
    }
}
