/*
 * Keypad config item that keeps only its reference, alias and label and is always marked in use.
 */
using System.Xml;

namespace Emulator
{
    public sealed class KeypadElement : ConfigElement
    {
        public KeypadElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
