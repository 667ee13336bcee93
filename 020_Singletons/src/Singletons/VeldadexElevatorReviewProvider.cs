/*
 * Turns elevator events into Review records and filters out events that the integration settings
 * exclude. GetReview logs the event key and asks IsReviewReadyToTransfer whether the event passes
 * the settings. If it does not, GetReview returns null. Otherwise it takes a builder from the
 * integrator and fills it with the actor, a transition, a level, a timestamp, the external id, the
 * event name, the target and a text description. Each of these values comes from a private helper
 * that reads the same message and payload, and each helper falls back to a default when the event
 * is a system message or has no payload.
 */
#region Using Directives

using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex;
using IXLAVO.Logging;
using System;

#endregion Using Directives

namespace Singletons
{
    public class VeldadexElevatorReviewProvider : IReviewSource<ElevatorEvent>
    {
        /// <summary>
        /// These are integer values cast to the log, transition and level enums.
        /// GetReviewTransition and GetReviewLevel pick among them, and ReviewLogLevel is used for
        /// both log writes.
        /// </summary>
        private const LogLevel ReviewLogLevel = (LogLevel)6;
        private const ReviewBase.Transitions DefaultTransition = (ReviewBase.Transitions)20371;
        private const ReviewBase.Transitions AccessPermittedTransition = (ReviewBase.Transitions)20314;
        private const ReviewBase.Transitions AccessDeniedTransition = (ReviewBase.Transitions)20357;
        private const ReviewBase.Transitions DestinationMessageTransition = (ReviewBase.Transitions)20312;
        private const ReviewBase.Transitions PassageTransition = (ReviewBase.Transitions)20313;
        private const ReviewBase.Levels DefaultLevel = (ReviewBase.Levels)5;
        private const ReviewBase.Levels AccessGrantedLevel = (ReviewBase.Levels)3;

        /// <summary>
        /// Read only by IsReviewReadyToTransfer, where each Include flag switches one category of
        /// event on or off.
        /// </summary>
        private readonly VeldadexElevatorIntegrationServiceSettings _integrationServiceSettings;
        /// <summary>
        /// Its Subscribe call supplies a fresh ReviewBuilder for each review that passes the
        /// filter.
        /// </summary>
        private readonly VeldadexElevatorIntegrator _integrator;

        public VeldadexElevatorReviewProvider(VeldadexElevatorIntegrationServiceSettings model, VeldadexElevatorIntegrator integrator)
        {
            _integrationServiceSettings = model;
            _integrator = integrator;
        }

        /// <summary>
        /// Expects a non-null event and message, because Message is dereferenced here without a
        /// null check. Returns null when the event is filtered out, so callers must handle a
        /// missing review.
        /// </summary>
        public Review GetReview(ElevatorEvent elevatorEvent)
        {
            MessageEnvelope payload = elevatorEvent.Message.Payload;
            string eventKey = elevatorEvent.Message.EventKey;

            // The key is logged before filtering, so filtered-out events still leave a log entry.
            Log.Write(ReviewLogLevel, string.Concat(ResourceStrings.FromMilliseconds(169722), eventKey));
            if (!IsReviewReadyToTransfer(elevatorEvent)) { return null; }

            // The builder is only requested after the filter passes, so no builder is taken for
            // rejected events.
            ReviewBuilder builder = _integrator.Subscribe();
            builder.WithActorUser(elevatorEvent.User)
                .ThenApply(item =>
                {
                    item.Transition = GetReviewTransition(elevatorEvent);
                    item.Level = GetReviewLevel(elevatorEvent);
                    // Occurred uses the payload time when it exists, or the current UTC time for
                    // system or payload-less messages.
                    item.Occurred = GetReviewCreatedUtcTimestamp(elevatorEvent);
                    item.ExternalId = eventKey;
                    // The event name may be null when the payload or its values are missing. The
                    // getters above fall back to their defaults in that case.
                    item.EventName = payload?.Values?.EventName;
                    item.Target = elevatorEvent.Target;
                })
                .AppendDescription(ResourceStrings.FromMilliseconds(169827))
                .Append(DescribeEvent(elevatorEvent));

            return builder.Build();
        }

        private DateTimeOffset GetReviewCreatedUtcTimestamp(ElevatorEvent elevatorEvent)
        {
            // A system message or a missing payload has no event time to use, so the review gets
            // the time at which it is built.
            if (elevatorEvent.Message.IsSystemMessage || elevatorEvent.Message.Payload == null)
            {
                return DateTimeOffset.UtcNow;
            }

            return new DateTimeOffset(elevatorEvent.Message.Payload.OccurredAt);
        }

        private static string DescribeEvent(ElevatorEvent elevatorEvent)
        {
            // Every access goes through null-conditionals. A null event, message or payload
            // therefore skips all branches and returns the final fixed text.
            MessageEnvelope payload = elevatorEvent?.Message?.Payload;

            // The event key itself is the description for system messages, ahead of any payload
            // checks.
            if (elevatorEvent?.Message?.IsSystemMessage == true)
            {
                return elevatorEvent.Message.EventKey;
            }

            EventValues values = payload?.Values;

            // Granted and denied events share this branch. When neither holds, the access-event
            // and card-event branches below are tried.
            if (values != null && (EventValuesExtensions.IsAccessDenied(values) || EventValuesExtensions.IsAccessGranted(values)))
            {
                // When the event has no resolved user, a placeholder is built around the raw
                // UserId from the payload.
                string userName = elevatorEvent.User?.Name
                    ?? string.Concat(ResourceStrings.FromMilliseconds(169860), values.UserId, ResourceStrings.FromMilliseconds(169887));
                // This gives the enum member name, or the number when the value has no named
                // member.
                string eventTypeName = values.PushEventType.ToString();

                Log.Write(ReviewLogLevel, string.Concat(ResourceStrings.FromMilliseconds(169890), userName, ResourceStrings.FromMilliseconds(169951), eventTypeName));

                // Granted is tested again here to separate the two outcomes the branch admits.
                // Denied events fall through to the formatted text with the reason code.
                if (EventValuesExtensions.IsAccessGranted(values))
                {
                    return string.Concat(
                        userName,
                        ResourceStrings.FromMilliseconds(169982),
                        eventTypeName,
                        ResourceStrings.FromMilliseconds(169993),
                        values.DoorName ?? ResourceStrings.FromMilliseconds(170014),
                        ResourceStrings.FromMilliseconds(126676));
                }

                // The format string receives three arguments in order: user name, event type name
                // and reason code.
                return string.Format(ResourceStrings.FromMilliseconds(170043), userName, eventTypeName, values.ReasonCode);
            }

            // Only reached when the event is neither granted nor denied. The actor placeholder is
            // built from the facility code and card number instead of a user id.
            if (values != null && EventValuesExtensions.IsAccessEvent(values))
            {
                string actorName = elevatorEvent.User?.Name
                    ?? string.Concat(
                        ResourceStrings.FromMilliseconds(170112),
                        values.FacilityCode,
                        ResourceStrings.FromMilliseconds(170123),
                        values.CardNumber,
                        ResourceStrings.FromMilliseconds(169887));

                return string.Concat(
                    string.Concat(values.EventName, ResourceStrings.FromMilliseconds(20544)),
                    ResourceStrings.FromMilliseconds(13032),
                    actorName,
                    ResourceStrings.FromMilliseconds(126676));
            }

            // The card branch is tried last, so an event matching an earlier predicate never gets
            // this wording.
            if (values != null && EventValuesExtensions.IsCardEvent(values))
            {
                string cardholderName = elevatorEvent.User?.Name
                    ?? string.Concat(ResourceStrings.FromMilliseconds(169860), values.CardNumber, ResourceStrings.FromMilliseconds(169887));
                // Nulls become empty strings so the comparisons and concatenation below work on
                // plain text.
                string readerName = values.ReaderName ?? "";
                string eventName = values.EventName ?? "";

                // Two specific event names are swapped for alternative wording. Any other name is
                // kept as it is, or left empty when null.
                if (values.EventName == ResourceStrings.FromMilliseconds(170128))
                {
                    eventName = ResourceStrings.FromMilliseconds(170178);
                }
                else if (values.EventName == ResourceStrings.FromMilliseconds(170155))
                {
                    eventName = ResourceStrings.FromMilliseconds(170199);
                }

                return string.Concat(
                    ResourceStrings.FromMilliseconds(170216),
                    readerName,
                    ResourceStrings.FromMilliseconds(170231),
                    eventName,
                    ResourceStrings.FromMilliseconds(170236),
                    cardholderName);
            }

            // This is the fixed description for anything matching no branch, including a null
            // payload or values.
            return ResourceStrings.FromMilliseconds(170245);
        }

        private bool IsReviewReadyToTransfer(ElevatorEvent elevatorEvent)
        {
            // A null User counts as an unknown user.
            if (!_integrationServiceSettings.IncludeUnknownUsers && elevatorEvent.User == null) return false;
            // With system messages excluded, a missing payload is rejected here too, so the
            // values==null shortcut below is only reached for payload-less events when
            // IncludeSystemMessages is true, or when a payload is present but its Values are null.
            if (!_integrationServiceSettings.IncludeSystemMessages
                && (elevatorEvent.Message.IsSystemMessage || elevatorEvent.Message.Payload == null)) return false;

            EventValues values = elevatorEvent.Message.Payload?.Values;
            // With no values there is nothing to classify, so the category flags below cannot
            // reject the event.
            if (values == null) return true;

            // The checks run independently. An event that matches several categories is kept only
            // if every category it matches is included, and one excluded category is enough to
            // drop it.
            if (!_integrationServiceSettings.IncludeAccessEvents && EventValuesExtensions.IsAccessEvent(values)) return false;
            if (!_integrationServiceSettings.IncludeCardEvents && EventValuesExtensions.IsCardEvent(values)) return false;
            if (!_integrationServiceSettings.IncludeAccessGrantedEvents && EventValuesExtensions.IsAccessGranted(values)) return false;
            // IncludeUnknownEvents rejects anything IsKnownEvent does not recognise, even if no
            // category flag above applied.
            if (!_integrationServiceSettings.IncludeUnknownEvents && !EventValuesExtensions.IsKnownEvent(values)) return false;

            return true;
        }

        /// <summary>
        /// Transitions are chosen from the push event type. System messages always get
        /// DefaultTransition, as does a non-system event with no payload or values.
        /// </summary>
        private ReviewBase.Transitions GetReviewTransition(ElevatorEvent elevatorEvent)
        {
            if (elevatorEvent.Message.IsSystemMessage || elevatorEvent.Message.Payload?.Values == null)
            {
                return DefaultTransition;
            }

            EPushEventType eventType = elevatorEvent.Message.Payload.Values.PushEventType;
            switch (eventType)
            {
                // All permitted variants, including the offline and passageway ones, share one
                // transition.
                case EPushEventType.AccessPermitted:
                case EPushEventType.AccessPermittedWithPincode:
                case EPushEventType.AccessPermittedWithBiometry:
                case EPushEventType.AccessPermittedWithButton:
                case EPushEventType.AccessPermittedInAttendance:
                case EPushEventType.AccessPermittedOffline:
                case EPushEventType.AccessPermittedWithCode:
                case EPushEventType.AccessPermittedPassagewayReleased:
                case EPushEventType.AccessPermittedPassagewayBlocked:
                    return AccessPermittedTransition;
                case EPushEventType.AccessDenied:
                case EPushEventType.AccessDeniedWithCode:
                    return AccessDeniedTransition;
                case EPushEventType.KopsDestinationMessageReceived:
                    return DestinationMessageTransition;
                // PassageCompleted breaks out of the switch and ends at DefaultTransition, the
                // same result as any unmatched type.
                case EPushEventType.PassageCompleted:
                    break;
                default:
                    // Unnamed values are compared as raw integers. Values 9551 through 9553
                    // inclusive map to PassageTransition, and everything else gets the default.
                    if ((int)eventType >= 9551 && (int)eventType <= 9553)
                    {
                        return PassageTransition;
                    }
                    break;
            }

            return DefaultTransition;
        }

        /// <summary>
        /// An access-granted event gets the AccessGrantedLevel. System messages and everything else
        /// get DefaultLevel. Like the transition, a missing payload or values gives DefaultLevel.
        /// </summary>
        private ReviewBase.Levels GetReviewLevel(ElevatorEvent elevatorEvent)
        {
            if (elevatorEvent.Message.IsSystemMessage || elevatorEvent.Message.Payload?.Values == null)
            {
                return DefaultLevel;
            }

            // Only granted events change the level. Denied and every other event type keep
            // DefaultLevel.
            if (EventValuesExtensions.IsAccessGranted(elevatorEvent.Message.Payload.Values))
            {
                return AccessGrantedLevel;
            }

            return DefaultLevel;
        }
    }
}
