using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Expander module config item; door numbering and in-use state come from DoorPanelBase.
    /// </summary>
    public sealed class ExpanderModuleElement : DoorPanelBase
    {
        public ExpanderModuleElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
        }
    }
}
