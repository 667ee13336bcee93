/*
 * Marks third-party controllers on this machine as disconnected and idle when they are found
 * inactive. The query keeps controllers whose device belongs to this machine's server and whose
 * status state is not 2, then IsThirdPartyInactive filters them. All updates share one
 * transaction.
 */
namespace Singletons {
    using System;
    using System.Linq;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Controllers;

    public partial class CardReviewScheduler : IDisposable {
        void UpdateThirdPartyControllerStates() {
            using (var session = CreateSession()) {
                // ToList runs the database query first, so IsThirdPartyInactive is applied in
                // memory.
                var controllers = session.CreateLinqQuery<ThirdPartyController>()
                    .Where(c => c.ThirdPartySystemDevice != null
                        && c.ThirdPartySystemDevice.AssociatedServer.ID == MachineSettings.MachineId
                        && (int)c.ThirdPartySystemDevice.Status.State != 2)
                    .ToList()
                    .Where(IsThirdPartyInactive);

                // With nothing to update, no server is loaded and no transaction opened.
                if (!controllers.Any())
                    return;

                var server = session.GetObject<ServerInstance>(MachineSettings.MachineId);

                using (var transaction = session.BeginTransaction()) {
                    try {
                        foreach (var controller in controllers) {
                            // A controller without a state gets a new one, so every match ends
                            // with a saved state.
                            var state = controller.State ?? new ThirdPartyControllerState(controller);
                            state.ConnectionStatus = ControllerStateBase.ConnectStatus.Disconnected;
                            state.Progress = ControllerStateBase.ProgressStatus.Idle;
                            state.Server = server;
                            state.ServerName = server.Name;
                            session.Save(state);
                        }

                        transaction.Commit();
                    } catch (Exception) {
                        // A failure undoes every update, and the exception is not rethrown.
                        transaction.Rollback();
                    }
                }
            }
        }
    }
}
