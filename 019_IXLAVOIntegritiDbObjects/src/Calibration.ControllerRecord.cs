// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Calibration
    {
        [Column()]
        public short OverallGain { get; set; }

        [Column()]
        public byte Op { get; set; }

        [Column()]
        public byte Repeats { get; set; }

        [Column()]
        public ushort AdaptiveThreshold { get; set; }
    }
}
