/*
 * Holds one database manager for storage consumers. GetHostConfiguration creates a SessionManager
 * on its first call and returns that same instance afterwards. TakeSnapshot returns a new
 * StorageSnapshot on every call.
 */
using ActionCommands;
using Singletons;

namespace App.Reporting
{
    public sealed class DatabaseHolder : IStorageSource
    {
        private readonly DatabaseManager _dbManager;
        private IWebInterfaceEnvironment _sessionService;

        public DatabaseHolder(DatabaseManager dbManager)
        {
            _dbManager = dbManager;
        }

        public DatabaseManager Current => _dbManager;

        public StorageSnapshot TakeSnapshot() => new StorageSnapshot();

        public IWebInterfaceEnvironment GetHostConfiguration()
        {
            if (_sessionService == null)
                _sessionService = new SessionManager(_dbManager);
            return _sessionService;
        }
    }
}
