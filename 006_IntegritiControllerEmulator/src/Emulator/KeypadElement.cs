using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Keypad config item; every keypad read from the export counts as in use.
    /// </summary>
    public sealed class KeypadElement : ConfigElement
    {
        public KeypadElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
