using System.Xml;

namespace Emulator
{
    /// <summary>
    /// General variable config item; every general variable read from the export counts as in use.
    /// </summary>
    public sealed class GeneralVariableElement : ConfigElement
    {
        public GeneralVariableElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
