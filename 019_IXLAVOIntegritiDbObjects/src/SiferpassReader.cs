/*
 * A serializable SIFER reader subtype whose ReaderType reports Siferpass, the same value named in
 * its TypeId attribute.
 */
namespace IXLAVO.Integriti.DbObjects
{
    [IXLAVO.ORM.Mapping.TypeId(ReaderHardwareType.Siferpass)]
    [IXLAVO.ORM.Mapping.Union]
    [IXLAVO.Util.Translation.EntityDisplayName("SIFER Mobile Access Reader", "SIFER Mobile Access Readers")]
    [System.Serializable]
    public class SiferpassReader : SiferReader
    {
        public SiferpassReader() { }

        public override ReaderHardwareType ReaderType => ReaderHardwareType.Siferpass;
    }
}
