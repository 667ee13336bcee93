/*
 * Turns an elevator access log context into a Review. GetReview takes a builder from the access
 * log watcher and adds the user when present. It passes a callback that sets actor, priority, UTC
 * time, transition and level, then sets floor and car and appends a description before building.
 * The transition comes from exact matches of the entry's description against fixed resource
 * strings, and the level is always Location. MessageFor builds the description from the runtime
 * type of the log entry and reads session maps held by the elevator service, so its text depends
 * on what the service recorded before the call.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;

namespace Singletons
{
    public class ElevatorLogReview : IReviewSource<LiftAccessContext>
    {
        /// <summary>
        /// Holds SessionIdToLogEntry and RecentSessionStartEvents, which MessageFor reads for
        /// session close entries; its OrmSession also fills _databaseManager.
        /// </summary>
        private VeldadexElevatorService2 _service;
        private IXLAVO.Integriti.Common.Communication.Veldadex1KElevatorIntegrationServiceSettings _settings;
        private DatabaseManager _databaseManager;
        private AccessLogWatcher _watcher;

        public ElevatorLogReview(VeldadexElevatorService2 service,
            IXLAVO.Integriti.Common.Communication.Veldadex1KElevatorIntegrationServiceSettings settings,
            AccessLogWatcher watcher)
        {
            _service = service;
            _settings = settings;
            _databaseManager = service.OrmSession;
            _watcher = watcher;
        }

        #region Event Processing

        public Review GetReview(LiftAccessContext context)
        {
            ReviewBuilder builder = _watcher.Subscribe();
            if (context.User != null)
            {
                builder = builder.WithActorUser(context.User);
            }

            builder = builder.ThenApply(b =>
            {
                b.Actor = context.Actor;
                b.Priority = context.VeldadexLogEntry.Priority;
                // The DateTimeOffset constructor gives a Utc-kind time a zero offset and a Local
                // or Unspecified time the machine's local offset, so 10:00 Unspecified on a UTC+10
                // machine becomes 00:00 UTC.
                DateTimeOffset occurred = new DateTimeOffset(context.VeldadexLogEntry.Time);
                b.TimeGenerated = occurred.ToUniversalTime();
                b.Transition = MakeTransitionFrom(context);
                b.Level = MakeLevelFrom(context);
            });

            string description = MessageFor(context);
            // Floor is set every time, but the car only when present, since SetCar would otherwise
            // write 0 as the car ID.
            builder.SetFloor(context.Floor);
            if (context.Car != null)
            {
                builder.SetCar(context.Car);
            }

            builder.AppendDescription(description);
            return builder.Build();
        }

        /// <summary>
        /// Uses ordinal, case-sensitive string equality; any other description, including null,
        /// falls through to DoorUnlocked.
        /// </summary>
        private ReviewBase.Transitions MakeTransitionFrom(LiftAccessContext context)
        {
            string description = context.VeldadexLogEntry.Description;
            if (description == ResourceStrings.FromMilliseconds(247634))
            {
                return ReviewBase.Transitions.UserActivatingDoor;
            } else if (description == ResourceStrings.FromMilliseconds(247659))
            {
                return ReviewBase.Transitions.DoorOpenedIllegally;
            } else if (description == ResourceStrings.FromMilliseconds(247686))
            {
                return ReviewBase.Transitions.DoorClosedIllegally;
            } else
            {
                return ReviewBase.Transitions.DoorUnlocked;
            }
        }

        /// <summary>
        /// Ignores the context and returns Location for every entry.
        /// </summary>
        private ReviewBase.Levels MakeLevelFrom(LiftAccessContext context)
        {
            return ReviewBase.Levels.Location;
        }

        private string MessageFor(LiftAccessContext context)
        {
            var result = new System.Text.StringBuilder();

            // At most one branch runs for each entry; an entry of any other type leaves the
            // builder empty, and the method returns an empty string.
            if (context.VeldadexLogEntry is SessionCloseLogEntry closed) // session close events have a session code to refer back to
            {
                // When no entry is recorded for this session ID, only the formatted notice is
                // returned, with the ID supplied for both placeholders.
                if (!_service.SessionIdToLogEntry.ContainsKey(closed.AccessSessionId))
                {
                    result.Append(string.Format(ResourceStrings.FromMilliseconds(248863), closed.AccessSessionId, closed.AccessSessionId));
                    return result.ToString();
                }

                result.Append(string.Format(ResourceStrings.FromMilliseconds(248976), closed.AccessSessionId, closed.AccessClosedReason.Replace(ResourceStrings.FromMilliseconds(44219), ResourceStrings.FromMilliseconds(13032))));
                // Further detail is added only when the close reason matches this one resource
                // string exactly.
                if (closed.AccessClosedReason == ResourceStrings.FromMilliseconds(249063))
                {
                    List<string> parts = new List<string>();
                    int? actionId = closed.ActionId;
                    if (actionId.HasValue)
                    {
                        // A missing ActionId, an ID absent from the recent start events, a null
                        // event or a blank description adds no part.
                        if (_service.RecentSessionStartEvents.TryGetValue(actionId.Value, out var opened))
                        {
                            if (!string.IsNullOrWhiteSpace(opened?.Description))
                            {
                                parts.Add(opened.Description);
                            }
                        }
                    }

                    string floorName = context?.Floor?.Name;

                    if (!string.IsNullOrWhiteSpace(floorName))
                    {
                        parts.Add(ResourceStrings.FromMilliseconds(249072) + context.Floor.Name + ResourceStrings.FromMilliseconds(10862));
                    }

                    string carName = context?.Car?.Name;

                    if (!string.IsNullOrWhiteSpace(carName))
                    {
                        parts.Add(ResourceStrings.FromMilliseconds(249131) + context.Car.Name + ResourceStrings.FromMilliseconds(10862));
                    }

                    // With no parts nothing is appended; otherwise the parts are joined by the
                    // separator and wrapped between two resource strings, so a start description
                    // plus a floor gives two joined parts.
                    if (parts.Any())
                    {
                        result.Append(ResourceStrings.FromMilliseconds(205791));
                        result.Append(string.Join(ResourceStrings.FromMilliseconds(13032), parts));
                        result.Append(ResourceStrings.FromMilliseconds(11049));
                    }
                }
            } else if (context.VeldadexLogEntry is SessionOpenLogEntry opening) // session open events have all of the information we need
            {
                string userName = context?.User?.Name;
                // A null user name is rendered by string.Format as empty text rather than
                // throwing.
                result.Append(string.Format(ResourceStrings.FromMilliseconds(249182), opening.SessionId, userName, opening.Description));
                string floorName = context?.Floor?.Name;

                if (!string.IsNullOrWhiteSpace(floorName))
                {
                    result.Append(ResourceStrings.FromMilliseconds(249332) + context.Floor.Name + ResourceStrings.FromMilliseconds(10862));
                }

                if (string.IsNullOrWhiteSpace(opening.RawCode))
                {
                    result.Append(ResourceStrings.FromMilliseconds(126676));
                } else
                {
                    // RawCode is read as hexadecimal, so "1A2B" becomes card number 6699; text
                    // that fails to parse is appended as it stands between two resource strings.
                    if (opening.RawCode.TryParseHex(out var cardNumber))
                    {
                        result.Append(string.Format(ResourceStrings.FromMilliseconds(249355), cardNumber));
                    } else
                    {
                        result.Append(ResourceStrings.FromMilliseconds(249402) + opening.RawCode + ResourceStrings.FromMilliseconds(247195));
                    }
                }

                // A null Cabin stays null after the conditional Replace, and concatenation treats
                // it as empty, so only the surrounding strings appear.
                if (!opening.IsCabinEmpty)
                {
                    string cabin = opening.Cabin?.Replace(ResourceStrings.FromMilliseconds(44219), ResourceStrings.FromMilliseconds(13032));
                    result.Append(ResourceStrings.FromMilliseconds(249439) + cabin + ResourceStrings.FromMilliseconds(126676));
                }
            } else if (context.VeldadexLogEntry is UnknownMediaLogEntry unknownMedia) // unknown media events have all of the data that we need
            {
                result.Append(string.Format(ResourceStrings.FromMilliseconds(249488), unknownMedia.Description, unknownMedia.MediaCc, unknownMedia.MediaId, unknownMedia.AreaId, unknownMedia.Direction));
            }

            return result.ToString();
        }
        #endregion
    }
}
