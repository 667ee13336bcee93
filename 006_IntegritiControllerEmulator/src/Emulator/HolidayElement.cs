using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Holiday config item; every holiday read from the export counts as in use.
    /// </summary>
    public sealed class HolidayElement : ConfigElement
    {
        public HolidayElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
