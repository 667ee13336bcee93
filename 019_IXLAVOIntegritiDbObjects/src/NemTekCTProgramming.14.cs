using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System.Collections.Generic;
using IXLAVO.Util;
using PostSharp.Patterns.Model;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {

        /// <summary>
        /// These backup lists start as null, not empty. A programming with no backed-up relay or
        /// counter data therefore holds null, and readers must check for it.
        /// </summary>
        [BackupField] List<bool> SerializableRelayState = null;
        [BackupField] List<int> SerializableRelayPulseOnTime = null;
        [BackupField] List<int> SerializableRelayPulseOffTime = null;
        /// <summary>
        /// Nullable entries let an input carry no counter value alongside inputs that have one.
        /// </summary>
        [BackupField] List<int?> SerializableInputCounter = null;
    }
}
