using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Lift car config item; every lift car read from the export counts as in use.
    /// </summary>
    public sealed class LiftCarElement : ConfigElement
    {
        public LiftCarElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
