using System.Xml;

namespace Emulator
{
    public sealed class PlainElement : DoorPanelBase
    {
		/// <summary>
		/// IsInUse is never set here, so this item stays false, unlike its siblings.
		/// </summary>
		public PlainElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
		{
		}
    }
}
