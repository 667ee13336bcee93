using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Lift type config item; every lift type read from the export counts as in use.
    /// </summary>
    public sealed class LiftTypeElement : ConfigElement
    {
        public LiftTypeElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
