using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Level config item; every level read from the export counts as in use.
    /// </summary>
    public sealed class LevelElement : ConfigElement
    {
        public LevelElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
