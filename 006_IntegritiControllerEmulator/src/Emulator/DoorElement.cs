/*
 * Builds a door config item from its export XML node. The item counts as in use only when the node
 * has a DoorType child. The inside area, outside area and lock aux are each read from the
 * attribute named by IdTag on the RefTag child of the matching element. The door number is parsed
 * from the label after its first character.
 */
using System.Xml;

namespace Emulator
{
    public sealed class DoorElement : ConfigElement
    {
        private const string DOOR_TYPE_T = "DoorType";
        private const string INSIDE_AREA = "InsideArea";
        private const string OUTSIDE_AREA = "OutsideArea";
        private const string LOCK_AUX = "LockAux";

        private string unlockDurationStr;

        public DoorElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            XmlNode doorType = ExportLoader.FindChild(node, DOOR_TYPE_T);
            // With no DoorType child, IsInUse is false, but the reference lookups below still run.
            IsInUse = doorType != null;

            XmlNode unlockDurationNode = ExportLoader.FindChild(node, "UnlockTimeStandardTicks");
            if (unlockDurationNode != null)
            {
                unlockDurationStr = unlockDurationNode.Value;
            }

            // The area and lock aux lookups follow the same pattern: a missing element or a
            // missing ref child leaves the property null.
            XmlNode insideNode = ExportLoader.FindChild(node, INSIDE_AREA);
            if (insideNode != null)
            {
                XmlNode insideNodeRef = ExportLoader.FindChild(insideNode, RefTag);
                if (insideNodeRef != null)
                {
                    InsideArea = ExportLoader.GetAttributeValue(insideNodeRef, IdTag);
                }
            }

            XmlNode outsideNode = ExportLoader.FindChild(node, OUTSIDE_AREA);
            if (outsideNode != null)
            {
                XmlNode outsideNodeRef = ExportLoader.FindChild(outsideNode, RefTag);
                if (outsideNodeRef != null)
                {
                    OutsideArea = ExportLoader.GetAttributeValue(outsideNodeRef, IdTag);
                }
            }

            XmlNode lockAux = ExportLoader.FindChild(node, LOCK_AUX);
            if (lockAux != null)
            {
                XmlNode lockAuxRef = ExportLoader.FindChild(lockAux, RefTag);
                if (lockAuxRef != null)
                {
                    LockAux = ExportLoader.GetAttributeValue(lockAuxRef, IdTag);
                }
            }
        }

        public string InsideArea { get; private set; }
        public string OutsideArea { get; private set; }
        public string LockAux { get; private set; }

        public byte DoorNumber
        {
            get
            {
                // Example: Label "D12" gives "12" and returns 12. "D300" overflows a byte and "DX"
                // is not numeric, so both return 0. An empty Label makes Substring(1) throw.
                if (byte.TryParse(Label.Substring(1), out byte relay))
                {
                    return relay;
                }
                return 0;
            }
        }
    }
}
