using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Menu group config item; every menu group read from the export counts as in use.
    /// </summary>
    public sealed class MenuGroupElement : ConfigElement
    {
        public MenuGroupElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
