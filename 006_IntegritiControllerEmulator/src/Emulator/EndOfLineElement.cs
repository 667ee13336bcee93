using System.Xml;

namespace Emulator
{
    /// <summary>
    /// End-of-line config item; every end-of-line entry read from the export counts as in use.
    /// </summary>
    public sealed class EndOfLineElement : ConfigElement
    {
        public EndOfLineElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
