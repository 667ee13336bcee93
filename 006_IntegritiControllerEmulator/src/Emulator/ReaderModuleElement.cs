/*
 * Reader module element that reads, from each of two door children of its XML node, the ID
 * attribute of that door's Ref child into PrimaryId and SecondaryId. A missing door or Ref child
 * leaves that ID as an empty string.
 */
using System.Xml;

namespace Emulator
{
    public sealed class ReaderModuleElement : DoorPanelBase
    {
        private string m_primaryId = "";
        private string m_secondaryId = "";
        public ReaderModuleElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
		{
		    XmlNode door1 = ExportLoader.FindChild(node, Door1Node);
		    if (door1 != null)
		    {
		        XmlNode ref1 = ExportLoader.FindChild(door1, RefTag);
		        if (ref1 != null)
		        {
		            PrimaryId = ExportLoader.GetAttributeValue(ref1, IdTag);
		        }
		    }

		    // The second door is looked up on its own, so SecondaryId is still read when the first
		    // door is absent.
		    XmlNode door2 = ExportLoader.FindChild(node, Door2Node);
		    if (door2 != null)
		    {
		        XmlNode ref2 = ExportLoader.FindChild(door2, RefTag);
		        if (ref2 != null)
		        {
		            SecondaryId = ExportLoader.GetAttributeValue(ref2, IdTag);
		        }
		    }
		}
		public string PrimaryId
		{
		    get { return m_primaryId; }
		    private set { m_primaryId = value; }
		}
		
		public string SecondaryId
		{
		    get { return m_secondaryId; }
		    private set { m_secondaryId = value; }
		}
    }
}
