// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class OSDPReaderLEDAction
    {
        [Column()]
        public ushort DurationIn100msUnits { get; set; }

        [Column()]
        public ushort OnTimeIn100msUnits { get; set; }

        [Column()]
        public ushort OffTimeIn100msUnits { get; set; }

        [Column()]
        public byte OSDPReaderLEDFlags { get; set; }

        [Column()]
        public byte OSDPReaderLEDMode { get; set; }
    }
}
