using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Input config item; every input read from the export counts as in use.
    /// </summary>
    public sealed class InputElement : ConfigElement
    {
        public InputElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
