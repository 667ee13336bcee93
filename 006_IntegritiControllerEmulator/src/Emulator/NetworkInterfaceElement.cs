using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Network interface config item; every network interface read from the export counts as in use.
    /// </summary>
    public sealed class NetworkInterfaceElement : ConfigElement
    {
        public NetworkInterfaceElement(string reference, string alias, string label, XmlNode node)
            : base(reference, alias, label)
        {
            IsInUse = true;
        }
    }
}
