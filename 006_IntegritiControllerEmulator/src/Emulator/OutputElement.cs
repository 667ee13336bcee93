using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Output config item; every output read from the export counts as in use.
    /// </summary>
    public sealed class OutputElement : ConfigElement
    {
        public OutputElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
