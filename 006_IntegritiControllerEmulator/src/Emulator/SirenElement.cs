using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Siren config item; every siren read from the export counts as in use.
    /// </summary>
    public sealed class SirenElement : ConfigElement
    {
        public SirenElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
