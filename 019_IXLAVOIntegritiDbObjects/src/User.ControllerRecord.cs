// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class User
    {
        [Column()]
        public bool UserPINChangeOff { get; set; }

        [Column()]
        public bool Pin2N { get; set; }

        [Column()]
        public bool PinPresenceOverride { get; set; }

        [Column()]
        public bool EnforceResetAntipassback { get; set; }

        [Column()]
        public bool TamperResponse { get; set; }

        [Column()]
        public bool ALFunciton { get; set; }

        [Column()]
        public bool Lockout { get; set; }

        [Column()]
        public bool UseUserLocation { get; set; }

        [Column()]
        public bool IsEmployee { get; set; }

        [Column()]
        public bool UnlimitedAccessEx { get; set; }

        [Column()]
        public bool UnlimitedAccess { get; set; }
    }
}
