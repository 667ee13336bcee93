using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Relay config item; door numbering and in-use state come from DoorPanelBase.
    /// </summary>
    public sealed class RelayElement : DoorPanelBase
    {
        public RelayElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
        }
    }
}
