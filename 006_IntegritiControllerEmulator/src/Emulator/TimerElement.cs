using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Timer config item; every timer read from the export counts as in use.
    /// </summary>
    public sealed class TimerElement : ConfigElement
    {
        public TimerElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
