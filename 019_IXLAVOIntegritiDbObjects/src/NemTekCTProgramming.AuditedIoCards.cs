/*
 * Declares fifteen I/O card slots, IoCard2 through IoCard16, as VirtualModule properties on the
 * NemTek comms task programming record, and marks each with PersistAuditMonitor. It also declares
 * four private lists marked BackupField. The class is tagged as a table and with the NemTek comms
 * task type id. Each card is a plain auto-property with no checks, so it can hold null and keeps
 * any value assigned as is.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System.Collections.Generic;
using IXLAVO.Util;
using PostSharp.Patterns.Model;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    [TypeId(CommsTask.CommsTaskType.NemTek)]
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        [PersistAuditMonitor]
        public VirtualModule IoCard2
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard3
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard4
        {
            get;
            set;
        }

        [PersistAuditMonitor]
        public VirtualModule IoCard5
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard6
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard7
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard8
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard9
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard10
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard11
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard12
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard13
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard14
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard15
        {
            get;
            set;
        }
        [PersistAuditMonitor]
        public VirtualModule IoCard16
        {
            get;
            set;
        }

        /// <summary>
        /// These four lists match, in order and element type, RelayState, RelayPulseOnTime,
        /// RelayPulseOffTime and InputCounter declared alongside. Each starts as null, so any code
        /// reading them must handle a null list.
        /// </summary>
        [BackupField] List<bool> SerializableRelayState = null;
        [BackupField] List<int> SerializableRelayPulseOnTime = null;
        [BackupField] List<int> SerializableRelayPulseOffTime = null;
        /// <summary>
        /// Using int? lets one counter entry be empty, which is different from a count of zero.
        /// </summary>
        [BackupField] List<int?> SerializableInputCounter = null;
    }
}
