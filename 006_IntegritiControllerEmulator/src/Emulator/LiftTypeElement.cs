using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Lift type config item; every lift type read from the export counts as in use.
    /// </summary>
    public sealed class LiftTypeElement : ConfigElement
    {
        public LiftTypeElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
