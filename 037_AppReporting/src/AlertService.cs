/*
 * Records operator challenge messages from the messaging bus as ChallengeResponse rows, and lets
 * an operator resolve a pending challenge, claim, unclaim, finalise, mute or unmute an alert, or
 * add a note to it. Each alert method opens its own database session, loads the alert, changes it
 * and saves it, then writes an AlertResponse through the static AddResponse. AddResponse copies
 * the response text into the alert's LatestResponse and stamps the response with the current
 * operator context. Claim, unclaim and finalise broadcast an AlertUpdatedMessage, and mute and
 * unmute do not. The constructor subscribes to MessageReceived and Dispose unsubscribes, so each
 * instance stays attached to the messaging services until it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.RPC;

using IXLAVO.Util;

using IXLAVO.Integriti.SharedTypes;

using IXLAVO.Integriti.Scheduler.Actions;

using IXLAVO.Integriti.DbObjects.Contexts;

using IXLAVO.Integriti.DbObjects.Messages;

using Alert = IXLAVO.Integriti.DbObjects.Alert;

namespace App.Reporting
{
    /// <summary>
    /// Besides the OperatorChallenge subscribers it keeps no state, and every operation opens and
    /// disposes its own session.
    /// </summary>
    public sealed class AlertService : IAlertServices, IRPCInterface, IDisposable
    {
        public AlertService()
        {
            // This subscription keeps the instance reachable from the messaging services until
            // Dispose removes the handler.
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived += OnMessageReceived;
        }

        /// <summary>
        /// Receives every message on the bus, and the 'as' cast yields null for any other message
        /// type, so those are ignored.
        /// </summary>
        private void OnMessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            OperatorChallengeMessage challengeMessage = e.Message as OperatorChallengeMessage;
            if (challengeMessage != null)
            {
                RecordOperatorChallenge(challengeMessage);
            }
        }

        /// <summary>
        /// Sets both the loaded entities and their IDs on the response. RequiresInteraction takes
        /// precedence over WasAllowed: true/true gives Pending, false/true gives Allowed,
        /// false/false gives Denied.
        /// </summary>
        private void RecordOperatorChallenge(OperatorChallengeMessage challengeMessage)
        {
            using (IXLAVO.ORM.ISession session = ServerApplication.Current.DbManager.GetSession())
            {
                var response = new ChallengeResponse
                {
                    ChallengeDefinitionID = challengeMessage.ChallengeDefinitionID,
                    DateTimeRequested = challengeMessage.DateTime,
                    User = session.GetObject<User>(challengeMessage.UserID),
                    UserID = challengeMessage.UserID,
                    Door = session.GetObject<Door>(challengeMessage.DoorID),
                    DoorID = challengeMessage.DoorID,
                    Controller = session.GetObject<Controller>(challengeMessage.ControllerID),
                    ControllerID = challengeMessage.ControllerID,
                    ControllerEventID = challengeMessage.ControllerEventID,
                    Site = NavigationGroup.DummySite<SiteKeyword>(challengeMessage.SiteID),
                    Status = challengeMessage.RequiresInteraction ? ChallengeResponse.ChallengeStatus.Pending : (challengeMessage.WasAllowed ? ChallengeResponse.ChallengeStatus.Allowed : ChallengeResponse.ChallengeStatus.Denied),
                    IsRandomSelection = challengeMessage.IsRandomSelection,
                    RandomSelectionMessage = challengeMessage.RandomSelectionMessage,
                    Direction = challengeMessage.Direction,

                };
                // The array returned by ToArray is discarded, so the only effect is reading the
                // photo's ImageData while the session is still open.
                if (response.User.Photo != null)
                    response.User.Photo.ImageData.ToArray();
                session.Save(response);
                // Subscribers receive the saved response while the session is still in scope.
                OperatorChallenge?.Invoke(this, new OperatorChallengeEventArgs(){Response = response });
            }
        }

        /// <summary>
        /// Raised both when a challenge is recorded and when an operator actions it, and handlers
        /// run synchronously on the calling thread.
        /// </summary>
        public event EventHandler<OperatorChallengeEventArgs> OperatorChallenge;

        /// <inheritdoc />
        public void UpdateOperatorChallenge(Guid challengeId, int controllerId, long controllerChallengeId, long userId, bool bAllow)
        {
            // The message is built only after the session block has ended, so the broadcast
            // follows disposal of the session.
            Message message;

            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                // Only a Pending challenge can be actioned, so a second call for the same ID
                // throws. Controller, controller event and user must also all match the stored
                // row, and any mismatch throws before anything is saved.
                var challengeResponse = session.GetObject<ChallengeResponse>(challengeId);
                if (challengeResponse.Status != IXLAVO.Integriti.DbObjects.ChallengeResponse.ChallengeStatus.Pending)
                    throw new SecurityException(TS.Translate("The challenge has already been actioned"));
                if (challengeResponse.ControllerID != controllerId || challengeResponse.ControllerEventID != controllerChallengeId || challengeResponse.UserID != userId)
                    throw new SecurityException(TS.Translate("The challenge details do not match the challenge request"));
                // Records the decision, the acting operator and the time of action.
                challengeResponse.Status = bAllow ? ChallengeResponse.ChallengeStatus.Allowed : ChallengeResponse.ChallengeStatus.Denied;
                challengeResponse.Operator = OperatorContext2.OperatorContext.CurrentOperator.Actor;
                challengeResponse.DateTimeActioned = DateTimeOffset.Now;
                session.Save(challengeResponse);
                // After the save, DoorID is refreshed from the loaded Door and the Door reference
                // is cleared, while the door object is kept locally for the action context.
                // Subscribers to the event below therefore see Door as null and DoorID set.
                challengeResponse.DoorID = challengeResponse.Door.ID;
                var door = challengeResponse.Door;
                challengeResponse.Door = null;
                // If no definition is found, no automatic actions run, but the event and the
                // broadcast still happen.
                var def = session.GetObject<ChallengeDefinition>(challengeResponse.ChallengeDefinitionID);

                if (def != null)
                {
                    var action = bAllow ? def.AutomaticActionsUponAllowed : def.AutomaticActionsUponDenied;
                    var ctx = new ChallengeContext(challengeResponse.User, door, def, challengeResponse.RandomSelectionMessage, challengeResponse.Direction);
                    // The actions are started without being awaited, so this method carries on
                    // before they finish.
                    TaskAction.ExecuteSerializedActionAsync(action, ctx);
                }

                OperatorChallenge?.Invoke(this, new OperatorChallengeEventArgs() { Response = challengeResponse });
            }
            // Broadcasts the caller's IDs, which were checked above to match the stored challenge,
            // together with the decision.
            message = new OperatorChallengeResponseMessage(controllerId, controllerChallengeId, userId, bAllow);

            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
        }
        /// <summary>
        /// Wraps the static overload in a new session. Callers that already hold a session use the
        /// static overload so that both writes share that session.
        /// </summary>
        public void AddResponse(Guid alertId, Alert.AlertResponse response)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                AddResponse(session, alertId, response);
            }
        }
        /// <summary>
        /// Adds a free-text note of type OperatorNote without changing the alert's state.
        /// </summary>
        public void AddOperatorResponse(Guid alertId, string message)
        {
            var response = new Alert.AlertResponse
            {
                Message = message,
                Type = Alert.AlertResponse.ResponseType.OperatorNote
            };

            AddResponse(alertId, response);
        }

        /// <summary>
        /// Saves the alert with LatestResponse set to the response text. It then stamps the actor,
        /// workstation host, application type and current time from the operator context, links the
        /// response to the alert and saves the response.
        /// </summary>
        static void AddResponse(ISession session, Guid alertId, Alert.AlertResponse response)
        {
            var alert = session.GetObject<Alert.Alert>(alertId);
            alert.LatestResponse = response.Message;
            session.Save(alert);

            var rm = OperatorContext2.OperatorContext;

            response.Actor = rm.Actor;
            response.WorkstationHostName = rm.ClientHostName;
            response.WorkstationType = rm.ClientApplicationType;
            response.DateTime = DateTimeOffset.Now;
            response.Alert = alert;
            response.Alert.AcceptChanges();
            session.Save(response);
        }

        /// <inheritdoc />
        public void ClaimAlert(Guid alertId, string message = null)
        {
            Operator claimingOperator = OperatorContext2.OperatorContext.CurrentOperator;

            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var alert = session.GetObject<Alert.Alert>(alertId);
                // Only a finalised alert is rejected. An alert that is already Claimed can be
                // claimed again, and ClaimCount goes up each time, for example from 2 to 3, while
                // ClaimTimeout is reset to MinValue.
                if (alert.State == Alert.Alert.AlertStates.Finalised)
                    throw new InvalidOperationException(TS.Translate("The alert is already finalized"));
                alert.State = Alert.Alert.AlertStates.Claimed;
                alert.Actor = claimingOperator.Actor;
                alert.ClaimTimeout = DateTimeOffset.MinValue;
                alert.ClaimCount = alert.ClaimCount + 1;
                session.Save(alert);

                Alert.AlertResponse response = new Alert.AlertResponse
                {
                    Message = !string.IsNullOrEmpty(message) ? message : TS.TranslateFS("{0} has claimed it.", claimingOperator.Name),
                    Type = Alert.AlertResponse.ResponseType.Claimed
                };

                AddResponse(session, alertId, response);

                if (alert.AlertDefinition != null)
                {
                    // The context carries the current RPC host session ID, or Guid.Empty when
                    // there is no host session.
                    TaskAction.ExecuteSerializedActionAsync(alert.AlertDefinition.AutomaticActionsUponClaimed, new AlertContext(alert, claimingOperator, IXLAVO.RPC.Util.GetCurrentHostSession()?.SessionID ?? Guid.Empty));
                }

                AnnounceAlertChangedMessage(alert, AlertUpdateChangeType.Claimed);
            }
        }

        /// <inheritdoc />
        public void UnClaimAlert(Guid alertId, string message = null)
        {
            Operator claimingOperator = OperatorContext2.OperatorContext.CurrentOperator;

            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var alert = session.GetObject<Alert.Alert>(alertId);
                if (alert.State == Alert.Alert.AlertStates.Finalised)
                    throw new InvalidOperationException(TS.Translate("The alert is already finalized"));

                // Clears the actor but leaves ClaimCount unchanged.
                alert.State = Alert.Alert.AlertStates.Unclaimed;
                alert.Actor = null;

                session.Save(alert);

                Alert.AlertResponse response = new Alert.AlertResponse
                {
                    Message = !string.IsNullOrEmpty(message) ? message : TS.TranslateFS("{0} has unclaimed it.", claimingOperator.Name),
                    Type = Alert.AlertResponse.ResponseType.UnClaimed
                };

                AddResponse(session, alertId, response);

                // Uses the same Claimed change type as ClaimAlert, and the state carried in the
                // message is Unclaimed.
                AnnounceAlertChangedMessage(alert, AlertUpdateChangeType.Claimed);
            }
        }

        /// <inheritdoc/>
        public void FinalizeAlert(Guid alertId, string message = null, bool force = false)
        {
            // Force requires the CanForceFinalize permission, which is checked before any session
            // is opened, and an unforced call performs no permission check here.
            if (force)
                OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(_ => _.CanForceFinalize);

            Operator finalizingOperator = OperatorContext2.OperatorContext.CurrentOperator;

            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var alert = session.GetObject<Alert.Alert>(alertId);
                // Unlike the other operations, finalising an alert that is already finalised
                // returns silently and makes no changes.
                if (alert.State == Alert.Alert.AlertStates.Finalised)
                    return;
                // Unless the call is forced, an alert source that implements
                // IValidatesFinalization checks the alert first, and if that check throws, nothing
                // has been saved yet.
                if (!force && alert.AlertDefinition?.AlertSource is Alert.IValidatesFinalization validatesFinalization)
                    validatesFinalization.ValidateFinalization(alert);
                alert.State = Alert.Alert.AlertStates.Finalised;
                alert.Actor = finalizingOperator.Actor;
                alert.FinalizeTimeout = DateTimeOffset.MinValue;
                session.Save(alert);

                Alert.AlertResponse response = new Alert.AlertResponse
                {
                    Message = !string.IsNullOrEmpty(message) ? message : TS.TranslateFS("{0} has finalized it.{1}", finalizingOperator.Name, force ? TS.Translate(" (Force Finalized Ignore Conditions)") : ""),
                    Type = force ? Alert.AlertResponse.ResponseType.ForceFinalise : Alert.AlertResponse.ResponseType.Finalised
                };

                AddResponse(session, alertId, response);

                // The automatic actions and the broadcast run before the possible deletion below,
                // while the alert row still exists.
                if (alert.AlertDefinition != null)
                {
                    TaskAction.ExecuteSerializedActionAsync(alert.AlertDefinition.AutomaticActionsUponFinalised, new AlertContext(alert, finalizingOperator, IXLAVO.RPC.Util.GetCurrentHostSession()?.SessionID ?? Guid.Empty));
                }

                AnnounceAlertChangedMessage(alert, AlertUpdateChangeType.Finalized);

                if (alert.AlertDefinition != null)
                {
                    // Removes every response, including the one just added, and every detail
                    // before deleting the alert itself.
                    if (alert.AlertDefinition.RemoveOnFinalise)
                    {
                        //delete responses and details first to clear the foreign key..
                        foreach (var alertResponse in session.CreateQuery<Alert.AlertResponse>().Where(Filter.Equal(nameof(Alert.AlertResponse.Alert), alert.ID)).List())
                            session.Delete<Alert.AlertResponse>(alertResponse.ID);

                        foreach (var alertDetail in session.CreateQuery<Alert.AlertDetail>().Where(Filter.Equal(nameof(Alert.AlertDetail.Alert), alert.ID)).List())
                            session.Delete<Alert.AlertDetail>(alertDetail.ID);


                        session.Delete(alert);
                    }
                }
            }
        }

        void AnnounceAlertChangedMessage(Alert.Alert alert, AlertUpdateChangeType alertUpdateChangeType)
        {
            IMessagingServices messagingServices = ServerApplication.Current.DbManager.MessagingServices;
            // Affected entries that are null, or whose Entity is null, are left out of the
            // broadcast list.
            messagingServices.BroadcastMessage(new AlertUpdatedMessage(alert.ID, alert.AffectedEntities.Where(_ => _?.Entity != null).Select(_ => new TypedIdentifier(_.Entity)).ToList(), alert.State, alertUpdateChangeType));
        }

        /// <inheritdoc />
        public void MuteAlert(Guid alertId, DateTimeOffset muteUntil, string message = null)
        {
            // muteUntil is stored as given, with no check that it lies in the future, and no
            // update message is broadcast.
            Operator claimingOperator = OperatorContext2.OperatorContext.CurrentOperator;

            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var alert = session.GetObject<Alert.Alert>(alertId);
                if (alert.State == Alert.Alert.AlertStates.Finalised)
                    throw new InvalidOperationException(TS.Translate("The alert is already finalized"));

                alert.MutedUntil = muteUntil;
                session.Save(alert);

                Alert.AlertResponse response = new Alert.AlertResponse
                {
                    Message = !string.IsNullOrEmpty(message) ? message : TS.TranslateFS("{0} has muted it until {1}.", claimingOperator.Name, muteUntil.ToString()),
                    Type = Alert.AlertResponse.ResponseType.Muted
                };

                AddResponse(session, alertId, response);
            }
        }

        /// <inheritdoc />
        public void UnMuteAlert(Guid alertId, string message = null)
        {
            Operator unMutingOperator = OperatorContext2.OperatorContext.CurrentOperator;

            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var alert = session.GetObject<Alert.Alert>(alertId);
                if (alert.State == Alert.Alert.AlertStates.Finalised)
                    throw new InvalidOperationException(TS.Translate("The alert is already finalized"));

                // Unmuting sets MutedUntil to one hour in the past instead of clearing it, so at
                // 10:00 it becomes 09:00.
                alert.MutedUntil = DateTimeOffset.Now.Subtract(TimeSpan.FromHours(1));
                session.Save(alert);

                Alert.AlertResponse response = new Alert.AlertResponse
                {
                    Message = !string.IsNullOrEmpty(message) ? message : TS.TranslateFS("{0} has un-muted it.", unMutingOperator.Name),
                    Type = Alert.AlertResponse.ResponseType.UnMuted
                };

                AddResponse(session, alertId, response);
            }

        }

        /// <inheritdoc />
        public IAlertChangedQuery CreateAlertChangedQuery()
        {
            // Each call returns a new query object.
            return new AlertSummaryQuery();
        }

        public void Dispose()
        {
            // Detaches the handler added in the constructor, after which this instance no longer
            // records incoming challenges.
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived -= OnMessageReceived;
        }
    }
}
