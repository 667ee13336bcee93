using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Partition config item; every partition read from the export counts as in use.
    /// </summary>
    public sealed class PartitionElement : ConfigElement
    {
        public PartitionElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
