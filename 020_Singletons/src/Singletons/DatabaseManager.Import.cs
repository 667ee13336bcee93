using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public partial class DatabaseManager
    {
        /// <summary>The operator an import runs for; its audit reviews are written only while one is set (CredentialImporterBase.QueueReview).</summary>
        public Operator CurrentOperator { get; set; }
    }
}
