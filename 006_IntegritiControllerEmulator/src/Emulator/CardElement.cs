using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Card config item; every card read from the export counts as in use.
    /// </summary>
    public sealed class CardElement : ConfigElement
    {
        public CardElement(string controllerAddress, string busCategory, string settingsRefs, XmlNode iotData)
            : base(controllerAddress, busCategory, settingsRefs)
        {
            IsInUse = true;
        }
    }
}
