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
            XmlNode relay = ExportLoader.FindChild(node, Door1Node);
            if (relay != null)
            {
                XmlNode state = ExportLoader.FindChild(relay, RefTag);
                if (state != null)
                {
                    LinkedArea = ExportLoader.GetAttributeValue(state, IdTag);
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
