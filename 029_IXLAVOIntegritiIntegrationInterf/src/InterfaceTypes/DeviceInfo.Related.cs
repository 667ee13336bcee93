using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    public partial class DeviceInfo
    {
        /// <summary>Devices related to this one that are not its children (056 finds its magic-key system here).</summary>
        public List<DeviceInfo> relatedDevices { get; set; }

        // Names that 056 uses for the same values: the device's own id in its system, and the
        // system a device of a third-party system stands for (the device itself).
        public Guid id { get => ID; set => ID = value; }
        public object RetrieveDeviceId() => Id;
        public Guid RetrieveAssociatedSystemId() => ID;
    }
}
