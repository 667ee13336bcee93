// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class DoorActionBase
    {
        [Column()]
        public ushort ActionTime { get; set; }

        [Column()]
        public byte DoorActionFlags { get; set; }

        [Column()]
        public byte DoorActionMode { get; set; }

        [Column()]
        public byte DoorActionModCode { get; set; }
    }
}
