using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Named action config item; every named action read from the export counts as in use.
    /// </summary>
    public sealed class NamedActionElement : ConfigElement
    {
        public NamedActionElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
