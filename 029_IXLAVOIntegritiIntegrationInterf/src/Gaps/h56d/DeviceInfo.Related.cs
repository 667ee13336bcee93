using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    public partial class DeviceInfo
    {
        /// <summary>Devices related to this one that are not its children (056 finds its magic-key system here).</summary>
        public List<DeviceInfo> relatedDevices { get; set; }

        // Name that 056 uses for the same value.
        public Guid id { get => ID; set => ID = value; }
    }
}
