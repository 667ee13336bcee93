using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Expander module config item; door numbering and in-use state come from DoorPanelBase.
    /// </summary>
    public sealed class ExpanderModuleElement : DoorPanelBase
    {
        public ExpanderModuleElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
        }
    }
}
