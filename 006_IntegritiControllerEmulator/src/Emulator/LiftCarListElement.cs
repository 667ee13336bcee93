using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Lift car list config item; every lift car list read from the export counts as in use.
    /// </summary>
    public sealed class LiftCarListElement : ConfigElement
    {
        public LiftCarListElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
