/*
 * Radio expander module element built on DoorPanelBase; its constructor leaves IsInUse as the base
 * constructors set it.
 */
using System.Xml;

namespace Emulator
{
    public sealed class RadioExpanderModuleElement : DoorPanelBase
    {
		public RadioExpanderModuleElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
		{
		}
    }
}
