/*
 * A serializable numbered reader subtype whose ReaderType reports Allegion, the same value named
 * in its TypeId attribute.
 */
namespace IXLAVO.Integriti.DbObjects
{
    [IXLAVO.ORM.Mapping.TypeId(ReaderHardwareType.Allegion)]
    [IXLAVO.ORM.Mapping.Union]
    [IXLAVO.Util.Translation.EntityDisplayName("Allegion Reader", "Allegion Readers")]
    [System.Serializable]
    public class AllegionReader : NumberedReader
    {
        public AllegionReader() { }
        public override ReaderHardwareType ReaderType => ReaderHardwareType.Allegion;
    }
}
