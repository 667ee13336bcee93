using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Linked area config item; the linked area is read from the Door1 node's Ref.
    /// </summary>
    public sealed class LinkedAreaElement : DoorPanelBase
    {
        private string linkedAreaStr;

        public LinkedAreaElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            // Only Door1 is read here; without it or its Ref, LinkedArea stays null.
            XmlNode door1 = ExportLoader.FindChild(node, Door1Node);
            if (door1 != null)
            {
                XmlNode ref1 = ExportLoader.FindChild(door1, RefTag);
                if (ref1 != null)
                {
                    LinkedArea = ExportLoader.GetAttributeValue(ref1, IdTag);
                }
            }
        }

        public string LinkedArea
        {
            get
            {
                return linkedAreaStr;
            }
            private set
            {
                linkedAreaStr = value;
            }
        }
    }
}
