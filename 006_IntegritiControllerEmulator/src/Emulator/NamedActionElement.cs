using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Named action config item; every named action read from the export counts as in use.
    /// </summary>
    public sealed class NamedActionElement : ConfigElement
    {
        public NamedActionElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
