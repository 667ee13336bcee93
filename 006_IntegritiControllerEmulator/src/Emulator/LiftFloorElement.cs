using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Lift floor config item; every lift floor read from the export counts as in use.
    /// </summary>
    public sealed class LiftFloorElement : ConfigElement
    {
        public LiftFloorElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
