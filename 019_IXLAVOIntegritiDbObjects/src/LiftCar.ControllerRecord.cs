// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class LiftCar
    {
        [Column()]
        public bool DisableSerialOutputsOnLostComms { get; set; }

        [Column()]
        public bool EnableOtisInput { get; set; }

        [Column()]
        public bool EnableAllFloors { get; set; }

        [Column()]
        public bool EnableAntiPassback { get; set; }

        [Column()]
        public bool RemoveAccessAfterFloorVisit { get; set; }

        [Column()]
        public bool EnableInternalKeypad { get; set; }

        [Column()]
        public ushort MomentaryOutputOnSec { get; set; }

        [Column()]
        public ushort MomentaryOutputOffSec { get; set; }

        [Column()]
        public ushort EnableFloorTime_100ms { get; set; }

        [Column()]
        public ushort ValidAuxTime_100ms { get; set; }
    }
}
