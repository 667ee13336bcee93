using System.Collections.Generic;
using IXLAVO.Integriti.WELLEVIO;
using Singletons;

namespace Holders
{
    /// <summary>The server's command queue, made once on the data store when the coordinator initializes.</summary>
    public sealed class CommandQueue
    {
        private CommandQueue(DatabaseManager databaseManager)
        {
            DatabaseManager = databaseManager;
        }

        public static CommandQueue Instance { get; private set; }

        public DatabaseManager DatabaseManager { get; private set; }

        public static void CreateInstance(DatabaseManager databaseManager)
        {
            Instance = new CommandQueue(databaseManager);
        }
    }

    /// <summary>The server's controller cache, made once on the data store by the coordinator.</summary>
    public sealed class ControllerCache
    {
        private ControllerCache(DatabaseManager databaseManager)
        {
            DatabaseManager = databaseManager;
        }

        public static ControllerCache Instance { get; private set; }

        public DatabaseManager DatabaseManager { get; private set; }

        public static void CreateInstance(DatabaseManager databaseManager)
        {
            Instance = new ControllerCache(databaseManager);
        }
    }

    /// <summary>Sets up the panel structure types before any controller connects.</summary>
    internal static class TypeRegistry
    {
        /// <summary>Builds 012's directory of panel structures (size and version of each type) up front.</summary>
        public static void Initialize()
        {
            _ = StructRegistry.Instance;
        }
    }

    /// <summary>The review sources the server holds; the coordinator registers the controllers' one.</summary>
    public static class ReviewSources
    {
        private static readonly List<object> s_sources = new List<object>();

        public static void Register(object source)
        {
            lock (s_sources)
            {
                s_sources.Add(source);
            }
        }
    }
}
