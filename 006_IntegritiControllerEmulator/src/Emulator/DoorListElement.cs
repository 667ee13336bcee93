using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Door list config item; every door list read from the export counts as in use.
    /// </summary>
    public sealed class DoorListElement : ConfigElement
    {
        public DoorListElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
