using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Lift floor config item; every lift floor read from the export counts as in use.
    /// </summary>
    public sealed class LiftFloorElement : ConfigElement
    {
        public LiftFloorElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
