using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Alarm config item; every alarm read from the export counts as in use.
    /// </summary>
    public sealed class AlarmElement : ConfigElement
    {
        public AlarmElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
