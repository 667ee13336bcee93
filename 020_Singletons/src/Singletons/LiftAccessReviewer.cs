/*
 * Turns a lift access event into a Review, or into null when the settings rule it out. The
 * constructor copies four lists of event type keys from the settings into hash sets. GetReview
 * first calls ShouldReview, then takes a builder from the integrator, sets its actor user and
 * registers ReviewState.ApplyReviewResult through ThenApply. It then adds destination floor, car
 * and a description before calling Build. The callback reads the same event back through
 * ReviewState and asks the reviewer for the transition and level.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;

namespace Singletons
{
    public class LiftAccessReviewer : IReviewSource<LiftAccessEvent>
    {
        private VeldadexElevatorService service;
        private IXLAVO.Integriti.Common.Communication.VeldadexElevatorIntegrationServiceSettings settings;
        private DatabaseManager databaseManager;
        private VeldadexElevatorIntegrator integrator;
        private System.Collections.Generic.HashSet<string> grantedAccessEventTypes;
        private System.Collections.Generic.HashSet<string> deniedAccessEventTypes;
        private System.Collections.Generic.HashSet<string> successAllocationEventTypes;
        private System.Collections.Generic.HashSet<string> failedAllocationEventTypes;
        public LiftAccessReviewer(VeldadexElevatorService service, IXLAVO.Integriti.Common.Communication.VeldadexElevatorIntegrationServiceSettings settings, DatabaseManager databaseManager, VeldadexElevatorIntegrator integrator)
        {
            this.service = service;
            this.settings = settings;
            this.databaseManager = databaseManager;
            this.integrator = integrator;
            // Each set is filled from the settings once, here, with the comparer from
            // SingletonHolder1349.Call(). Later changes to the settings object are therefore not
            // seen by this reviewer, and every membership test uses that comparer.
            grantedAccessEventTypes = new System.Collections.Generic.HashSet<string>(VeldadexElevatorSettingsExtensions.GetGrantedAccessEventTypeKeys(settings), SingletonHolder1349.Call());
            deniedAccessEventTypes = new System.Collections.Generic.HashSet<string>(VeldadexElevatorSettingsExtensions.GetDeniedAccessEventTypeKeys(settings), SingletonHolder1349.Call());
            successAllocationEventTypes = new System.Collections.Generic.HashSet<string>(VeldadexElevatorSettingsExtensions.GetSuccessAllocationEventTypeKeys(settings), SingletonHolder1349.Call());
            failedAllocationEventTypes = new System.Collections.Generic.HashSet<string>(VeldadexElevatorSettingsExtensions.GetFailedAllocationEventTypeKeys(settings), SingletonHolder1349.Call());
        }
        public IXLAVO.Integriti.DbObjects.Review GetReview(LiftAccessEvent accessEvent)
        {
            // ReviewState captures the event and this reviewer, so ApplyReviewResult can be passed
            // as an Action<ReviewBuilder> and still reach both.
            LiftAccessReviewer.ReviewState state = new LiftAccessReviewer.ReviewState();
            state.accessEvent = accessEvent;
            state.reviewer = this;

            // Events that ShouldReview rejects give null instead of a review, so callers of
            // GetReview must handle a null result.
            if (!ShouldReview(state.accessEvent))
            {
                return null;
            }

            ReviewBuilder builder = integrator.Subscribe().WithActorUser(MapleHandle.Invoke(state.accessEvent)).ThenApply(new System.Action<ReviewBuilder>(state.ApplyReviewResult));

            IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.AccessLogEntry logEntry = LogEntryReader.Invoke(state.accessEvent);
            // The log entry's key (from InstanceHolder0218) is looked up in the event's string
            // map. A missing key or a null value falls back to an empty string, so InsertTag never
            // receives null text.
            string
            eventTypeInfo = DictionaryExtensions2.GetValueOrDefault<string, string>(ValueHolder22.Invoke(state.accessEvent), InstanceHolder0218.Invoke(logEntry)) ?? "";

            // The description is the looked-up text with its '~' characters replaced by a tag that
            // Sentinel062 reads from the log entry.
            string
            description = InsertTag(eventTypeInfo, Sentinel062.Invoke(logEntry));

            // Records the destination floor's key and its area's key on the builder; a null floor
            // records 0.
            ReviewBuilder floorBuilder = LiftExtensions.WithDestinationFloor(builder, SharedHolder060.Invoke(state.accessEvent));

            // Records the destination car's key on the same builder, or 0 when the event has no
            // car.
            ReviewBuilder carBuilder = LiftExtensions.WithDestinationCar(builder, SingletonHolder0937.Invoke(state.accessEvent));

            // Appends, in order, a fixed resource string, the tagged description, and then the
            // ValueHolder84 result over three log entry values. Each of those values is preceded
            // by a resource string, and a final resource string closes the sequence.
            System.Text.StringBuilder text = TokenHolder078.Invoke(TokenHolder078.Invoke(
            builder.AppendDescription(ResourceStrings.FromMilliseconds(170310)), description),
            ValueHolder84.Call(new string[] { ResourceStrings.FromMilliseconds(170339), InstanceHolder1403.Invoke(logEntry), ResourceStrings.FromMilliseconds(170350), StaticHolder044.Invoke(logEntry), ResourceStrings.FromMilliseconds(170395), SingletonHolder1328.Invoke(logEntry), ResourceStrings.FromMilliseconds(8149)
            }));
            return builder.Build();
        }
        /// <summary>
        /// An event is reviewed only when the SingletonHolder05113 setting check passes. An event
        /// whose actor user (MapleHandle) is null must also pass SingletonHolder474. For example,
        /// with the first check true, a null actor and the second check false, the result is false.
        /// </summary>
        private bool ShouldReview(LiftAccessEvent accessEvent)
        {
            if (!SingletonHolder05113.Invoke(settings))
            {
                return false;
            }

            if (MapleHandle.Invoke(accessEvent) == null)
            {
                if (!SingletonHolder474.Invoke(settings))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Tests the four key sets in a fixed order: granted, denied, allocation succeeded, then
        /// allocation failed. It returns the transition of the first set that SingletonHolder1247
        /// matches for the log entry's key, and a key matched by none gets the generic
        /// VeldadexEvent. A key configured as both granted and denied therefore yields
        /// VeldadexAccessGranted.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.ReviewBase.Transitions GetTransition(LiftAccessEvent accessEvent)
        {
            if (SingletonHolder1247.Invoke(grantedAccessEventTypes,
            InstanceHolder0218.Invoke(LogEntryReader.Invoke(accessEvent))))
            {
                return IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.VeldadexAccessGranted;
            }
            else
            {
                if (SingletonHolder1247.Invoke(deniedAccessEventTypes,
                InstanceHolder0218.Invoke(LogEntryReader.Invoke(accessEvent))))
                {
                    return IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.VeldadexAccessDenied;
                }
                else
                {
                    if (SingletonHolder1247.Invoke(successAllocationEventTypes,
                    InstanceHolder0218.Invoke(LogEntryReader.Invoke(accessEvent))))
                    {
                        return IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.VeldadexAllocationSucceeded;
                    }
                    else
                    {
                        if (SingletonHolder1247.Invoke(failedAllocationEventTypes,
                        InstanceHolder0218.Invoke(LogEntryReader.Invoke(accessEvent))))
                        {
                            return IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.VeldadexAllocationFailed;
                        }
                    }
                }
            }

            return IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.VeldadexEvent;
        }
        /// <summary>
        /// Every lift event gets the same level, whatever its transition: the event level, as the
        /// VELDADEX 1K lift log reviews (ElevatorLogReview) get.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.ReviewBase.Levels GetLevel(LiftAccessEvent accessEvent)
        {
            return IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Event;
        }
        /// <summary>
        /// Replaces the run of '~' characters in the text with the tag, cut to the length of that
        /// run; an empty tag, or a text with no '~', leaves the text unchanged. For example, with
        /// "~~~" in the text and tag "12345", "123" is inserted.
        /// </summary>
        private string InsertTag(string text, string tag)
        {
            // The IndexOf test also skips building a placeholder when the text holds nothing to
            // replace.
            if (SingletonHolder11911.Call(tag) || text.IndexOf('~') < 0)
            {
                return text;
            }

            // The placeholder is built from the characters Holder1223 matches against '~', so its
            // length is the number of tildes found in the text.
            string placeholder = SingletonHolder0538.Call(System.Linq.Enumerable.ToArray<char>(System.Linq.Enumerable.Where<char>(text, (char ch) => Holder1223.Call(ref ch, '~'))));
            // Take stops at the shorter length, so a tag shorter than the placeholder is kept
            // whole: tag "12" with placeholder "~~~" stays "12".
            tag = SingletonHolder0538.Call(System.Linq.Enumerable.ToArray<char>(System.Linq.Enumerable.Take<char>(tag, StringLength.Invoke(placeholder))));
            return MarkerDl.Invoke(text, placeholder, tag);
        }
        /// <summary>
        /// GetReview sets both fields right after construction, and ApplyReviewResult reads them,
        /// so the callback depends on both being assigned first.
        /// </summary>
        private sealed class ReviewState
        {
            public LiftAccessEvent accessEvent;
            public LiftAccessReviewer reviewer;
            public ReviewState() { }
            /// <summary>
            /// Copies values from the event and its log entry onto the builder, then sets the
            /// transition and level that the reviewer chooses.
            /// </summary>
            internal void ApplyReviewResult(ReviewBuilder builder)
            {
                PebbleHandle.Invoke(builder, StateHolder032.Invoke(accessEvent));

                ValueHolder138.Invoke(builder, Sentinel006.Call(LogEntryReader.Invoke(accessEvent)));

                // The log entry's time value is wrapped as a nullable DateTimeOffset before it is
                // handed to the builder.
                InstanceHolder1059.Invoke(builder, new System.Nullable<System.DateTimeOffset>(InstanceHolder0864.Invoke(LogEntryReader.Invoke(accessEvent))));

                SharedHolder113.Invoke(builder, reviewer.GetTransition(accessEvent));

                InstanceHolder0074.Invoke(builder, reviewer.GetLevel(accessEvent));
            }
        }
    }
}
