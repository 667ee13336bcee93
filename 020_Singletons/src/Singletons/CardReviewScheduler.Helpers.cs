using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;

namespace Singletons
{
    // The small lambdas the scheduler's jobs hand to LINQ. Each is one call, written from what its
    // caller does with the result. This part builds only together with the rest of the class.
    public partial class CardReviewScheduler : IDisposable
    {
        // RemoveStaleConnections: the client connections of the servers picked here are deleted,
        // so these are the servers that stopped sending heartbeats.
        private static bool IsServerAvailable(ServerInstance server) => server.IsOffline();

        // DeleteStaleClientConnections: as above, the connections of the picked servers are deleted.
        private static bool IsServerReady(ServerInstance server) => server.IsOffline();

        // SyncDevices: devices on a picked server stay there; the others move to this server, so
        // the picked servers are the live ones.
        private static bool IsServerOffline(ServerInstance server) => !server.IsOffline();

        private static Guid GetServerToken(ServerInstance server) => server.ID;

        // UpdateThirdPartyControllerStates: the picked controllers are marked Disconnected; one
        // without a state has never reported.
        private static bool IsThirdPartyInactive(ThirdPartyController controller) => controller.State?.IsHeartbeatTimedOut ?? true;

        /// <summary>The server selectors of SyncPermissionGroups and LoadCommunicationServiceIds, made once.</summary>
        private sealed class DelegateCache
        {
            internal static readonly DelegateCache SharedInstance = new DelegateCache();
            internal static Func<ServerInstance, bool> ServerOnlineSelector;
            internal static Func<ServerInstance, Guid> ServerUidSelector;

            // Both callers keep the work of the picked servers with them and move the rest to this
            // machine, so the picked servers are the live ones.
            internal bool IsServerDisabled(ServerInstance server) => !server.IsOffline();
            internal bool IsServerStopped(ServerInstance server) => !server.IsOffline();
            internal Guid GetServerGuid(ServerInstance server) => server.ID;
            internal Guid GetServerIdentifier(ServerInstance server) => server.ID;
        }
    }
}
