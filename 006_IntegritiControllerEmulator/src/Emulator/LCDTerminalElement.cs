using System.Xml;

namespace Emulator
{
    /// <summary>
    /// LCD terminal config item; the id of its door is read from the Door1 node's Ref.
    /// </summary>
    public sealed class LCDTerminalElement : DoorPanelBase
    {
        private string doorIdStr;

        public LCDTerminalElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            // Only Door1 is read here; without it or its Ref, DoorId stays null.
            XmlNode door1 = ExportLoader.FindChild(node, Door1Node);
            if (door1 != null)
            {
                XmlNode ref1 = ExportLoader.FindChild(door1, RefTag);
                if (ref1 != null)
                {
                    DoorId = ExportLoader.GetAttributeValue(ref1, IdTag);
                }
            }
        }

        public string DoorId
        {
            get
            {
                return doorIdStr;
            }
            private set
            {
                doorIdStr = value;
            }
        }
    }
}
