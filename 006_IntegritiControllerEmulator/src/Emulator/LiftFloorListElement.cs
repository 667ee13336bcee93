using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Lift floor list config item; every lift floor list read from the export counts as in use.
    /// </summary>
    public sealed class LiftFloorListElement : ConfigElement
    {
        public LiftFloorListElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
