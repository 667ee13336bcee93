using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Floor config item; every floor read from the export counts as in use.
    /// </summary>
    public sealed class FloorElement : ConfigElement
    {
        public FloorElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
