using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Door list config item; every door list read from the export counts as in use.
    /// </summary>
    public sealed class DoorListElement : ConfigElement
    {
        public DoorListElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
