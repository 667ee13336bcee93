/*
 * Remote operations on alerts: responses, claiming, finalizing and muting, each addressed by the
 * alert's Guid, plus answering operator challenges raised through OperatorChallenge.
 * CreateAlertChangedQuery hands out a separate query object for following alert changes.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.RPC;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IAlertServices : IRPCInterface
    {
        event EventHandler<OperatorChallengeEventArgs> OperatorChallenge;
        void UpdateOperatorChallenge(Guid challengeId, int controllerId, long ChallengeID, long userId, bool bAllow);

        void AddResponse(Guid alertId, AlertResponse response);
        void AddOperatorResponse(Guid alertId, string message);

        void ClaimAlert(Guid alertId, string message = null);
        void UnClaimAlert(Guid alertId, string message = null);
        /// <summary>
        /// The message defaults to null and force to false.
        /// </summary>
        void FinalizeAlert(Guid alertId, string message = null, bool force = false);
        void MuteAlert(Guid alertId, DateTimeOffset muteUntil, string message = null);
        void UnMuteAlert(Guid alertId, string message = null);

        IAlertChangedQuery CreateAlertChangedQuery();
    }
}
