using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Lift car list config item; every lift car list read from the export counts as in use.
    /// </summary>
    public sealed class LiftCarListElement : ConfigElement
    {
        public LiftCarListElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
