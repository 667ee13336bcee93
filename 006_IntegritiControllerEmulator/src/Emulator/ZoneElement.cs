using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Zone config item; every zone read from the export counts as in use.
    /// </summary>
    public sealed class ZoneElement : ConfigElement
    {
        public ZoneElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
