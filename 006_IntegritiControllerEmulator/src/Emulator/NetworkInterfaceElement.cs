using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Network interface config item; every network interface read from the export counts as in use.
    /// </summary>
    public sealed class NetworkInterfaceElement : ConfigElement
    {
        public NetworkInterfaceElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
