using IXLAVO.SchemaManager;

namespace App.Maintenance
{
    public partial class DbConfigurationForm
    {
        protected override ConfigureWorkerActions GetConfigureAction(AbstractSchemaManager schemaManager)
        {
            return new SchemaConfigureActions(schemaManager);
        }
    }
}
