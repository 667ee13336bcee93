using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Graphic terminal config item; door numbering and in-use state come from DoorPanelBase.
    /// </summary>
    public sealed class GraphicTerminalElement : DoorPanelBase
    {
        public GraphicTerminalElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
        }
    }
}
