using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integration.Util;
using IXLAVO.Logging;
using IXLAVO.Util;
using Sentinels;
using ConnectionManager = Sentinels.ConnectionManager;
namespace CyvoLin.PluginDescription
{
    /// <summary>
    /// Implement the Conversion to IDto and the Entity Change Handler methods.
    /// </summary>
    public static class DorteVioMobileAccessSynchroniser
    {
        #region IPluginDto

        /// <summary>
        /// This method converts change to a serialised package ready to be synchronised to the device.
        /// </summary>
        public static object ConvertToDTO(DeviceInfo deviceInfo, EntityChange change)
        {
            if (deviceInfo == null || change == null)
                return null;

            //normal changes
            if (change.IsDelete)
                return "";

            //user specific change
            if (!(change is UserChange uc) || !(uc.DBObject is IXLAVO.Integriti.DbObjects.User user))
                return null;

            var packet = new MobileAccessDto();
            packet.Username = user.Name;

            // A user change with no credentials and no pending credentials is taken as a
            // request to clear the holder's mobile credentials.
            packet.Revoked = !uc.Credentials.Any() && !uc.PendingCredentials.Any();
            // Validation is requested only when this device's own mobile credential for the user
            // has not been issued to a phone yet.
            packet.Validated = uc.Credentials.Any(x => x is MobileCredentialData md && md.GeneratedBy_ID == deviceInfo.ID && !md.IssuedToDevice);
            return packet;
        }

        #endregion

        #region Sync IncomingValidSerialisedKeys

        /// <summary>
        /// Only called on transition. Pending upon transition,
        /// remove from list upon success, mark failed upon failure.
        /// Ensure you validate on the device if information already exists.
        /// </summary>
        public static IEnumerable<EntitySyncResult> SyncEntityChanges(DeviceInfo deviceInfo, IEnumerable<PendingEntitySync> changes)
        {
            var results = new List<EntitySyncResult>();

            // An empty list is returned for missing input or a device of another type, so callers
            // see no results and no failure.
            if (changes == null || !changes.Any() || deviceInfo == null ||
                deviceInfo.GetDeviceType() != DeviceType.CyvoLin)
                return results;

            // Without a persisted connection there is no logger to report through, so null is
            // returned rather than an empty result list.
            if (!PersistedConnectionManager.ActiveConnections.TryGetValue(deviceInfo.ID, out var active)) return null;

            MobileAccessIntegration mac = ConnectionManager.GetConnection(deviceInfo);
            active.LoggingOracle.WriteToLog(LogLevel.Verbose, $"Processing {changes.Count()} Entity changes for '{deviceInfo.RetrieveName()}'");

            foreach (var change in changes)
            {
                // Each change starts as successful and is only downgraded by the catch below, so a
                // skipped non-user DTO still counts as a success.
                var syncResult = new EntitySyncResult { Change = change, EntityId = change.EntityId, ThirdPartyId = change.ThirdPartyId, Success = true };

                var syncResultRef = syncResult; // Close over so we can use it in nested function calls without errors.

                try
                {
                    //process the dto

                    ProcessEntityChange(deviceInfo, change, mac, active.LoggingOracle);
                }
                catch (Exception ex)
                {
                    syncResultRef.Success = false;
                    syncResultRef.WarningDetails = new EntitySyncWarning { Type = ErrorType.Error, Description = $"Error Processing Entity Change", Details = ex.Message };
                    active.LoggingOracle.WriteExceptionToLog(LogLevel.Warning, $"Error Processing Entity Changes for {change.EntityId} on '{deviceInfo?.RetrieveName()}'", ex);
                }

                results.Add(syncResult);
            }

            return results;
        }

        private static void ProcessEntityChange(DeviceInfo deviceInfo, PendingEntitySync change, MobileAccessIntegration mac, LoggingOracle mobileAccessLog)
        {
            // Deletion is checked before the DTO cast because a delete carries the empty-string
            // DTO from ConvertToDTO, which would fail the cast and be skipped.
            if (TryRevokeMobileCredentials(deviceInfo, change, mac, mobileAccessLog)) return;

            if (!(change.ToSync is MobileAccessDto dto))
                return;

            try
            {
                // Revoking takes priority over validating when both flags are set.
                if (dto.Revoked)
                    mac.RevokeCredentials(change.ThirdPartyId, mobileAccessLog);
                else if (dto.Validated)
                    mac.ValidateCredentialHolders(change.ThirdPartyId, mobileAccessLog);
            }
            catch (Exception e)
            {
                // Device failures are rethrown with context and become the warning recorded by
                // SyncEntityChanges.
                throw new MobileAccessEntitySyncException(ErrorType.ErrorWithProcess, $"Failed to Modify User", $"Process Entity Change for {deviceInfo.RetrieveName()} encounted an error modifying user: {dto.Username} :{e}");
            }
        }

        private static bool TryRevokeMobileCredentials(DeviceInfo deviceInfo, PendingEntitySync change, MobileAccessIntegration mac, LoggingOracle mobileAccessLog)
        {
            if (!change.IsDelete)
                return false;

            try
            {
                mac.DeleteCredentialHolders(change.ThirdPartyId, mobileAccessLog);
            }
            catch (Exception e)
            {
                throw new MobileAccessEntitySyncException(ErrorType.ErrorWithProcess, $"Failed to Revoke User Credential", $"Process Entity Change for {deviceInfo.RetrieveName()} encounted an error revoking user's credentials :{e}");
            }

            // True tells ProcessEntityChange the delete was handled, so no revoke or validate
            // follows.
            return true;
        }

        #endregion
    }
}
