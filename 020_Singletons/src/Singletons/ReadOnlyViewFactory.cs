/*
 * Supplies a permission summary service, building a fresh PermissionCache2 from the stored
 * database manager on each call.
 */
namespace Singletons
{
    public class ReadOnlyViewFactory : IValueSource
    {
        private DatabaseManager serverConnection;

        public ReadOnlyViewFactory(DatabaseManager connection)
        {
            serverConnection = connection;
        }

        public IPermissionSummaryService GetValue()
        {
            // No instance is reused between calls.
            return new PermissionCache2(serverConnection);
        }
    }
}
