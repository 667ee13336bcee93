using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.RPC;
using IXLAVO.Util;
using Singletons;

namespace App.Reporting
{
    /// <summary>
    /// Where the server reads its database connection: the product's key, as the controller
    /// server (015's ServerCommon) reads the same database, with the same defaults. The server
    /// reads the provider as "SQLUser" and the connection string as "SQLPassword" and hands both
    /// to DriverConfiguration(provider, connectionString).
    /// </summary>
    internal static class RegistryPaths
    {
        internal static string ServerKey => IRDefaults.REG_SUBKEY_BASE;

        internal static string ServerRegistryKey => ServerKey;

        internal const string DefaultSqlUser = DriverConfiguration.POSTGRESQL_str;

        internal const string DefaultSqlPassword = "Host=127.0.0.1;Port=5432;Username=postgres;Database=integriti";
    }

    /// <summary>The server's version as its RPC server reports it (the same version the update check compares).</summary>
    public sealed class VersionInfoProvider
    {
        public VersionInfoProvider(DatabaseManager databaseManager, RPCServer rpcServer)
        {
            DatabaseManager = databaseManager;
            RpcServer = rpcServer;
        }

        public DatabaseManager DatabaseManager { get; private set; }

        public RPCServer RpcServer { get; private set; }

        public string GetVersion()
        {
            return Misc.GetApplicationVersionString();
        }
    }

    /// <summary>Two database steps of the server's startup: a required check and an optional clean-up.</summary>
    public static class DatabaseMaintenance
    {
        /// <summary>A required step: a database that does not hand out a session fails it, and startup retries.</summary>
        public static void Verify(DatabaseManager databaseManager)
        {
            using (ISession session = databaseManager.GetSession())
            {
            }
        }

        /// <summary>The callers do not show what is cleaned up, so nothing is.</summary>
        public static void Purge(DatabaseManager databaseManager)
        {
        }
    }

    /// <summary>
    /// The build's guard: whether this is an evaluation build (which alone accepts evaluation
    /// licences) and whether operator layouts are bypassed. No evaluation build or bypass exists
    /// anywhere in the project, so this is the full build and nothing is bypassed.
    /// </summary>
    public static class LayoutGuard
    {
        public static void Initialize()
        {
        }

        public static bool IsEvaluationBuild()
        {
            return false;
        }

        public static bool IsBypassed()
        {
            return false;
        }
    }

    /// <summary>The first calls of the server's Main; the callers do not show what they set up, so they set up nothing.</summary>
    internal static class RuntimeSetup
    {
        public static void Initialize()
        {
        }
    }

    internal static class ProcessSetup
    {
        public static void Initialize()
        {
        }
    }
}
