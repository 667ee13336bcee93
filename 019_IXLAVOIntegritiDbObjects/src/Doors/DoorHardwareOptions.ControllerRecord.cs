// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects.Doors
{
    public partial class DoorHardwareOptions
    {
        [Column()]
        public int AddressUpper { get; set; }

        [Column()]
        public int DeviceAddress { get; set; }

        [Column()]
        public bool IsDoorForArea { get; set; }

        [Column()]
        public bool IsPerimeter { get; set; }

        [Column()]
        public bool DPG { get; set; }

        [Column()]
        public bool DRE { get; set; }
    }
}
