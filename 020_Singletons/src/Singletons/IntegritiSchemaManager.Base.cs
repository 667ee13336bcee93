using IXLAVO.SchemaManager;

namespace Singletons
{
    /// <summary>Call proxy: the schema manager's own database creation (AbstractSchemaManager.CreateDatabase).</summary>
    internal static class SingletonHolder0525 { internal static void Invoke(IntegritiSchemaManager manager, AbstractSchemaManager.DBAuthoringMethod method) => manager.CreateDatabaseBase(method); }

    public partial class IntegritiSchemaManager
    {
        internal void CreateDatabaseBase(AbstractSchemaManager.DBAuthoringMethod method) => base.CreateDatabase(method);
    }
}
