using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Lets a plugin add child devices under an existing parent device, identified by its guid. The
    /// parent is restarted only when restartParent is true; by default it is not.
    /// </summary>
    public interface IDynamicallyCreateChildDevices
    {
        /// <summary>
        /// Adds the child devices.
        /// </summary>
        /// <param name="parentDeviceId">The parent device identifier.</param>
        /// <param name="childDevices">The child devices.</param>
        /// <param name="restartParent">if set to <c>true</c> [restart parent].</param>
        void AddChildDevices(Guid parentDeviceId, ICollection<DeviceInfo> childDevices, bool restartParent = false);
    }
}
