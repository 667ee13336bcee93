namespace Singletons
{
    public partial class DatabaseManager
    {
        /// <summary>The review store the server writes its reviews to (a ReviewCacheBase such as ReviewDatabase).</summary>
        public ReviewCacheBase CurrentProvider { get; set; }

        /// <summary>The schema of the mapped model (the ORM configuration's model schema).</summary>
        public IXLAVO.ORM.DDL.DDLSchema GetSchema() => m_config.GetModelSchema();
    }
}
