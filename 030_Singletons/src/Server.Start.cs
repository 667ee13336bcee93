using System;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.ORM.Driver;
using IXLAVO.Util;
using Microsoft.Win32;

namespace Singletons
{
    // The integration server's core as 052's WorkerService runs it: the set-up, four start steps in
    // this order, and the stop. The callers pin only that order; each step sets going the 030 parts
    // that read it from the context.

    public static partial class Server
    {
        /// <summary>
        /// The server's context over the database that the application server (037) and the
        /// controller server (015) read, under the same key and value names with the same
        /// defaults, and its plug-in manager (061).
        /// </summary>
        public static void CreateContext()
        {
            string provider = Convert.ToString(Registry.LocalMachine.GetValue(IRDefaults.REG_SUBKEY_BASE, "SQLUser", DriverConfiguration.POSTGRESQL_str));
            string connectionString = Convert.ToString(Registry.LocalMachine.GetValue(IRDefaults.REG_SUBKEY_BASE, "SQLPassword", "Host=127.0.0.1;Port=5432;Username=postgres;Database=integriti"));
            ServerContext = new IntegrationServerContext(new ServerPluginContext(ORMConfigFactory.Create(new DriverConfiguration(provider, connectionString))), new PluginManager());
        }
    }

    public partial class IntegrationServerContext
    {
        private IntegrationBridge bridge;
        private IntercomRequestListener intercomRequests;

        /// <summary>
        /// The server registers as the integration server of its bitness and gets its message bus,
        /// licence, warnings and the queue of device states to save.
        /// </summary>
        public void ConnectDatabase()
        {
            DbOrmContext.RegisterServer(Environment.Is64BitProcess ? ServerType.CCTVServer64 : ServerType.CCTVServer32);
            var messaging = new MessageBroadcaster(DbOrmContext);
            DbOrmContext.Messaging = messaging;
            messaging.Start();
            LicenseManager2.Initialize(new LicenseManager2(DbOrmContext));
            LicenseManager2.Instance.RefreshLicenses();
            WarningCache.Initialize(DbOrmContext);
            StateUpdates = new StateUpdateTransaction(DbOrmContext);
        }

        /// <summary>
        /// The server plug-ins in Plugins/ beside the program (PluginLoader) are loaded and each is
        /// handed its own PluginHost.
        /// </summary>
        public void LoadPlugins()
        {
            PluginLoader.LoadPlugins(ProcessorType.Server | (Environment.Is64BitProcess ? ProcessorType.x64 : ProcessorType.x86));
            PluginLoader.WaitUntilPluginsLoaded(Timeout.Infinite);
            foreach (IPluginDescription plugin in PluginLoader.GetPlugins())
            {
                plugin.Initialize(new PluginHost(plugin));
            }
        }

        /// <summary>The plug-ins' events reach their handlers; device syncs and entity imports can run.</summary>
        public void StartEventHandlers()
        {
            SyncQueue = new DeviceSyncQueue(this);
            EventRelay = new IntercomQueueSync(DbOrmContext);
            EventRelay.RegisterHandlers();
            EventRelay.StartHandlers();
            Singleton<ImportDispatcher>.Instance = new ImportDispatcher(DbOrmContext);
            Singleton<ImportDispatcher>.Instance.Start();
        }

        /// <summary>The integration requests and intercom queue requests on the message bus are answered.</summary>
        public void StartRequestHandlers()
        {
            bridge = new IntegrationBridge();
            bridge.Initialize();
            intercomRequests = new IntercomRequestListener();
            intercomRequests.Subscribe();
        }

        /// <summary>The request handlers stop first, then the device syncs and imports, the plug-ins and the message bus.</summary>
        public void Stop()
        {
            intercomRequests?.Dispose();
            bridge?.Dispose();
            SyncQueue?.Dispose();
            Singleton<ImportDispatcher>.Instance?.Dispose();
            PluginLoader.Shutdown();
            (DbOrmContext.Messaging as MessageBroadcaster)?.Stop();
        }
    }
}
