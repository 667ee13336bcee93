using System.Xml;

namespace Emulator
{
    /// <summary>
    /// End-of-line config item; every end-of-line entry read from the export counts as in use.
    /// </summary>
    public sealed class EndOfLineElement : ConfigElement
    {
        public EndOfLineElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
