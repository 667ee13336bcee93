using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Holiday config item; every holiday read from the export counts as in use.
    /// </summary>
    public sealed class HolidayElement : ConfigElement
    {
        public HolidayElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
