using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Reader config item; every reader read from the export counts as in use.
    /// </summary>
    public sealed class ReaderElement : ConfigElement
    {
        public ReaderElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
