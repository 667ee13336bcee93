using ActionCommands;
using Singletons;

namespace App.Reporting
{
    public sealed class DatabaseHolder : DatabaseHolderBase
    {
        private readonly DatabaseManager _dbManager;
        private IWebInterfaceEnvironment _sessionService;

        public DatabaseHolder(DatabaseManager dbManager)
        {
            _dbManager = dbManager;
        }

        public DatabaseManager Database => _dbManager;

        public IWebInterfaceEnvironment GetOrCreateStore()
        {
            if (_sessionService == null)
                _sessionService = new SessionManager(_dbManager);
            return _sessionService;
        }
    }
}
