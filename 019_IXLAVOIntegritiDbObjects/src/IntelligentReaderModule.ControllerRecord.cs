// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class IntelligentReaderModule
    {
        [Column()]
        public bool GPG0Flags { get; set; }

        [Column()]
        public bool GPG1Flags { get; set; }

        [Column()]
        public bool GPG2Flags { get; set; }

        [Column()]
        public bool GPG3Flags { get; set; }

        [Column()]
        public bool OSDPReaderOptions { get; set; }

        [Column()]
        public bool OSDPReader2PCOptions { get; set; }

        [Column()]
        public bool OSDPReaderGPOs { get; set; }

        [Column()]
        public bool OSDPConfigMode { get; set; }

        [Column()]
        public bool OSDPRetryConfig { get; set; }
    }
}
