using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Lift car config item; every lift car read from the export counts as in use.
    /// </summary>
    public sealed class LiftCarElement : ConfigElement
    {
        public LiftCarElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
