/*
 * A serializable numbered reader subtype whose ReaderType reports WiegandKeypad, the same value
 * named in its TypeId attribute.
 */
namespace IXLAVO.Integriti.DbObjects
{
    [IXLAVO.ORM.Mapping.TypeId(ReaderHardwareType.WiegandKeypad)]
    [IXLAVO.ORM.Mapping.Union]
    [IXLAVO.Util.Translation.EntityDisplayName("Wiegand Keypad", "Wiegand Keypads")]
    [System.Serializable]
    public class WiegandKeypad : NumberedReader
    {
        public WiegandKeypad() { }

        public override ReaderHardwareType ReaderType => ReaderHardwareType.WiegandKeypad;
    }

}
