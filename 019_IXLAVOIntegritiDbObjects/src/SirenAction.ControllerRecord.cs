// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class SirenAction
    {
        [Column()]
        public ushort SirenTime100ms { get; set; }

        [Column()]
        public byte SirenActionFlags { get; set; }

        [Column()]
        public byte SirenActionMode { get; set; }

        [Column()]
        public byte Siren_OutState { get; set; }
    }
}
