using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Contact config item; door numbering and in-use state come from DoorPanelBase.
    /// </summary>
    public sealed class ContactElement : DoorPanelBase
    {
        public ContactElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
        }
    }
}
