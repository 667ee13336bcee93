/*
 * Base for nodes in the firmware-update tree. Subclasses supply typed own and parent IDs that link
 * nodes into a hierarchy, plus a name, version, status and image key; Checked is settable.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using System;

namespace IXLAVO.Integriti.Client.UI.Modules.FirmwareUpdate
{
    public abstract class FirmwareUpdateTreeItem
    {
        public bool Checked { get; set; }

        public abstract TypedIdentifier ID { get; }
        public abstract TypedIdentifier ParentID { get; }
        public abstract String Name { get; }
        public abstract String Version { get; }

        public abstract HardwareStatus CurrentState { get; }

        public abstract Object ImageKey { get; }
    }
}
