using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Menu group config item; every menu group read from the export counts as in use.
    /// </summary>
    public sealed class MenuGroupElement : ConfigElement
    {
        public MenuGroupElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
