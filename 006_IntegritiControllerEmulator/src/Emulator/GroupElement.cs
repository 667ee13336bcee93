using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Group config item; every group read from the export counts as in use.
    /// </summary>
    public sealed class GroupElement : ConfigElement
    {
        public GroupElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
