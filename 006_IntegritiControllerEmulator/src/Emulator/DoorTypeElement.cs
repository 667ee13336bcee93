using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Door type config item; every door type read from the export counts as in use.
    /// </summary>
    public sealed class DoorTypeElement : ConfigElement
    {
        public DoorTypeElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
