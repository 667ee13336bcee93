using System.Xml;

namespace Emulator
{
    /// <summary>
    /// General variable config item; every general variable read from the export counts as in use.
    /// </summary>
    public sealed class GeneralVariableElement : ConfigElement
    {
        public GeneralVariableElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
