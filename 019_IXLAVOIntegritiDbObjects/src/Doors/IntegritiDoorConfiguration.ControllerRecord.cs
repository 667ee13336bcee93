// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects.Doors
{
    public partial class IntegritiDoorConfiguration
    {
        [Column()]
        public ushort UnlockTime1Sec { get; set; }

        [Column()]
        public ushort UnlockTime2Sec { get; set; }

        [Column()]
        public ushort DotlTimeSec { get; set; }

        [Column()]
        public ushort WarnTimeSec { get; set; }

        [Column()]
        public ushort ForceDebounce100ms { get; set; }

        [Column()]
        public ushort DoorRexChallengeTimeout { get; set; }

        [ManyToOne(ColumnName = "IntegritiDoorPhysicalGroupDeviceType_ID")]
        public Entity IntegritiDoorPhysicalGroupDeviceType { get; set; }
    }
}
