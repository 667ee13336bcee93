using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Door type config item; every door type read from the export counts as in use.
    /// </summary>
    public sealed class DoorTypeElement : ConfigElement
    {
        public DoorTypeElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
