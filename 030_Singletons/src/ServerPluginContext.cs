/*
 * Server-side DatabaseManager. The constructor sets IsServerSide. GetServerActor prefers the base
 * lookup and otherwise derives an actor through the integration package, its server integration
 * and the server instance. GetStatusText builds a status line from the syncing device count and a
 * joined list of plugin values.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using System.Linq;

namespace Singletons
{
    public sealed class ServerPluginContext : DatabaseManager
    {
        public ServerPluginContext(ORMConfiguration ORMConfig)
            : base(ORMConfig)
        {
            IsServerSide = true;
        }

        protected override Actor GetServerActor(ISession session)
        {
            // The fallback chain runs only when the base class finds no actor.
            var actor = base.GetServerActor(session);
            if (actor == null)
            {
                var integrationPackage = SingletonToken038.c6d42727a81d8ac7743b18d76d716f596();
                // Every link in the chain is null-checked. A missing package, integration or
                // instance returns null instead of throwing.
                if (integrationPackage == null)
                {
                    return null;
                }

                var ServerIntegration = SharedHolder0602.c6d42727a81d8ac7743b18d76d716f596(integrationPackage);

                if (ServerIntegration == null)
                {
                    return null;
                }

                var serverInstance = Sentinel53.c6d42727a81d8ac7743b18d76d716f596(ServerIntegration);

                if (serverInstance == null)
                {
                    return null;
                }

                actor = SentinelJay.c6d42727a81d8ac7743b18d76d716f596(serverInstance);
            }
            return actor;
        }

        public override string GetStatusText()
        {
            // The format string and the join separator both come from StringTable. For example,
            // two plugins give their two values joined by that separator, placed after the count.
            return string.Format(StringTable.ReadString(5887), SharedHolder100.cb0e0a2ef5edde80d05008e5d2bce0aad(SingletonToken038.c6d42727a81d8ac7743b18d76d716f596()).SyncingDeviceCount,
                string.Join(StringTable.ReadString(5966), SentinelAxolotl.cb0e0a2ef5edde80d05008e5d2bce0aad(SharedHolder1072.cb0e0a2ef5edde80d05008e5d2bce0aad(SingletonToken038.c6d42727a81d8ac7743b18d76d716f596()))
                                                              .Select(p => SharedHolder0402.cb0e0a2ef5edde80d05008e5d2bce0aad(p))));
        }
    }
}
