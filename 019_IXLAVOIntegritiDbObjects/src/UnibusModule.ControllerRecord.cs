// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class UnibusModule
    {
        [Column()]
        public byte DipSwitch { get; set; }

        [Column()]
        public bool Online { get; set; }

        [Column()]
        public bool Tamper { get; set; }

        [Column()]
        public bool LowBattery { get; set; }

        [Column()]
        public bool MainsFail { get; set; }

        [Column()]
        public bool FuseFail { get; set; }

        [Column()]
        public bool Busy { get; set; }

        [Column()]
        public bool FirmwareMismatch { get; set; }
    }
}
