/*
 * Moves integrated devices onto the current server instance. It first collects server instances of
 * type 4 or 5 that IsServerOffline reports as offline and maps them to tokens. It then gathers
 * systems and endpoints whose server type matches the current one and whose associated server is
 * not among those tokens. Finally, it saves every gathered device in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        private void SyncDevices()
        {
            using (ISession session = CreateSession())
            {
                List<ServerInstance> servers = session.CreateLinqQuery<ServerInstance>()
                    .Where(s => (int)s.ServerType == 5 || (int)s.ServerType == 4)
                    .ToList();

                // The sequence is lazy, so IsServerOffline and GetServerToken run again each time
                // the later queries enumerate it.
                IEnumerable<Guid> serverIds = servers
                    .Where(s => IsServerOffline(s))
                    .Select(s => GetServerToken(s));

                List<IntegratedDevice> devices = new List<IntegratedDevice>();

                devices.AddRange(session.CreateLinqQuery<IntegratedSystem>()
                    .Where(x => x.AssociatedServer.ServerType == context.ServerInstance.ServerType
                                && (int)x.PersistedConnectionRunMode != 1
                                && (x.AssociatedServer == null || !serverIds.Contains(x.AssociatedServer.ID))));

                // An endpoint also qualifies when its own run mode is 1, provided its parent's run
                // mode is not 1.
                devices.AddRange(session.CreateLinqQuery<IntegratedDeviceEndpoint>()
                    .Where(x => x.AssociatedServer.ServerType == context.ServerInstance.ServerType
                                && ((int)x.PersistedConnectionRunMode != 1
                                    || (x.Parent != null && (int)x.Parent.PersistedConnectionRunMode != 1))
                                && (x.AssociatedServer == null || !serverIds.Contains(x.AssociatedServer.ID))));

                using (ITransaction transaction = session.BeginTransaction())
                {
                    try
                    {
                        foreach (IntegratedDevice device in devices)
                        {
                            device.AssociatedServer = context.ServerInstance;
                            session.Save(device);
                        }
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // The exception is swallowed, so no reassignment persists and the caller
                        // sees no error.
                        transaction.Rollback();
                    }
                }
            }
        }
    }
}
