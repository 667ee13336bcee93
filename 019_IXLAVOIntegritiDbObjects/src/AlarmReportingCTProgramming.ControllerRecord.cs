// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class AlarmReportingCTProgramming
    {
        [Column()]
        public byte AlarmOption1 { get; set; }

        [Column()]
        public byte AlarmOption2 { get; set; }

        [Column()]
        public byte AlarmOption3 { get; set; }

        [Column()]
        public byte RemoteReceipt { get; set; }

        [Column()]
        public byte NoLongTimeStamp { get; set; }

        [Column()]
        public byte GeneralNoPollTime { get; set; }

        [Column()]
        public byte AllSusPath { get; set; }

        [Column()]
        public byte DsrPollMode { get; set; }

        [Column()]
        public byte NoCCUPoll { get; set; }

        [Column()]
        public byte ReportingOptions1 { get; set; }

        [Column()]
        public byte ReportingOptions2 { get; set; }

        [Column()]
        public ushort BrarozoBlockLength { get; set; }

        [Column()]
        public ushort BrarozoTimeout { get; set; }

        [Column()]
        public ushort BrarozoCredit { get; set; }

        [Column()]
        public ushort TimeoutSec { get; set; }

        [Column()]
        public string IgnoreAcks { get; set; }
    }
}
