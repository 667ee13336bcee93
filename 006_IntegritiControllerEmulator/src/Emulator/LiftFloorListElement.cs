using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Lift floor list config item; every lift floor list read from the export counts as in use.
    /// </summary>
    public sealed class LiftFloorListElement : ConfigElement
    {
        public LiftFloorListElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
