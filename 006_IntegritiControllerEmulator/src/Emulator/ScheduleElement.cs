using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Schedule config item; every schedule read from the export counts as in use.
    /// </summary>
    public sealed class ScheduleElement : ConfigElement
    {
        public ScheduleElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
