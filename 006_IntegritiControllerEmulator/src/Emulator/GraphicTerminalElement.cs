using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Graphic terminal config item; door numbering and in-use state come from DoorPanelBase.
    /// </summary>
    public sealed class GraphicTerminalElement : DoorPanelBase
    {
        public GraphicTerminalElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
        }
    }
}
