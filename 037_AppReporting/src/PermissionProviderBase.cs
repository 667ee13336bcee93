using System;
using Singletons;

namespace App.Reporting
{
    /// <summary>
    /// Hands the permissions of the operator on the current call (GetPermissions, given by the
    /// derived provider) to the server's parts, bound to the data store. The server loads it as a
    /// startup step once the database is up and disposes it at shutdown; the callers show nothing
    /// more, so Load and Dispose only mark whether it is in use.
    /// </summary>
    public abstract class PermissionProviderBase : IDisposable
    {
        protected PermissionProviderBase(DatabaseManager databaseManager)
        {
            DatabaseManager = databaseManager;
        }

        protected DatabaseManager DatabaseManager { get; private set; }

        public bool IsLoaded { get; private set; }

        public abstract AclFilterBuilder GetPermissions();

        public void Load()
        {
            IsLoaded = true;
        }

        public void Dispose()
        {
            IsLoaded = false;
        }
    }
}
