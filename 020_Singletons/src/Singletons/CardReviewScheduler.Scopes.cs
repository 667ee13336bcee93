/*
 * Loads every time period that has at least one override and, for each one, passes the override
 * found at one shared instant to SingletonHolder07110, writes an info log when a check on the
 * period passes, and calls DefaultHolder059 with the session. The other nested types are field
 * holders with no logic of their own. Only the door holders have methods, and each pairs a review
 * with the id of the stored door, so their door field has to be set before any of those methods is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.ORM;
    using IXLAVO.ORM.LinqProvider;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public partial class CardReviewScheduler : IDisposable
    {
        private sealed partial class ReviewBatchScope
        {
            /// <summary>
            /// Uses the enclosing scope's session and owner, which must already be set. Each period
            /// is handled on its own, and an empty query result means nothing is called or logged.
            /// </summary>
            internal void ApplyTimePeriodOverrides()
            {
                IQueryable<TimePeriod> timePeriodsQuery = session.CreateLinqQuery<TimePeriod>();
                // The Any(... => true) filter keeps only periods whose Overrides collection is not
                // empty. ToList runs the query once, so the loop walks a fixed list while the same
                // session is used by later calls.
                List<TimePeriod> timePeriods = timePeriodsQuery
                    .Where(timePeriod => timePeriod.Overrides.Any(timePeriodOverride => true))
                    .ToList();
                // Read once before the loop so that every period is checked against the same
                // instant, however long the loop takes.
                System.DateTime now = Holder105.Invoke(session);
                foreach (TimePeriod timePeriod in timePeriods)
                {
                    // A null result means no override is in force at now; that case still goes
                    // through the calls below with a null override.
                    TimePeriodOverride currentOverride = StateHolder060.Invoke(timePeriod, now);
                    // This text is used only in the log message. When there is no current
                    // override, a fixed resource string is used instead.
                    string overrideText = currentOverride is null
                        ? ResourceStrings.FromMilliseconds(280438)
                        : SentinelHolder098.Invoke(currentOverride);

                    SingletonHolder07110.Invoke(timePeriod, currentOverride);
                    // Evaluated after SingletonHolder07110 has run, so it sees the period as that
                    // call left it. Only a true result writes the info log.
                    if (InstanceHolder0336.Invoke(SingletonHolder0963.Invoke(timePeriod)))
                    {
                        owner.context.LogReview(ReviewBase.Transitions.TimePeriodOverrideEnabled, ReviewBase.Levels.Info, string.Format(ResourceStrings.FromMilliseconds(280471), overrideText));
                    }

                    // Called for every period, whether or not the log was written.
                    DefaultHolder059.Invoke(session, timePeriod);
                }
            }
        }

        /// <summary>
        /// Neither set is created by the constructor; both stay null until the creator assigns
        /// them.
        /// </summary>
        private sealed class GuidSetPairScope
        {
            public HashSet<System.Guid> firstIds;
            public HashSet<System.Guid> secondIds;

            public GuidSetPairScope()
            {
            }
        }

        private sealed class ClientConnectionScope
        {
            /// <summary>
            /// Kept as IEnumerable, so if a lazy query is assigned, it is evaluated again each time
            /// the sequence is enumerated.
            /// </summary>
            public System.Collections.Generic.IEnumerable<System.Guid> ServerIds;

            public ClientConnectionScope()
            {
            }
        }

        private sealed class ControllerScope
        {
            public System.Collections.Generic.IEnumerable<System.Guid> ServerIds;

            public ControllerScope()
            {
            }
        }

        private sealed class DateClosure
        {
            /// <summary>
            /// Holds one offset value assigned by its creator; nothing in this type reads the
            /// clock.
            /// </summary>
            public System.DateTimeOffset Now;

            public DateClosure()
            {
            }
        }
        private sealed class OffsetTimestampScope
        {
            public System.DateTimeOffset Now;

            public OffsetTimestampScope()
            {
            }
        }

        private sealed class DoorContext
        {
            public IXLAVO.Integriti.DbObjects.Door door;

            public DoorContext()
            {
            }

            /// <summary>
            /// All three methods do the same thing: they get the id of the current door through
            /// EntityIdProvider and pass it, with the review, to SingletonHolder106. The door is
            /// read at call time, so reassigning it changes the id used by every later call.
            /// </summary>
            internal void AssignDoorToReview(IXLAVO.Integriti.DbObjects.Review review)
            {
                SingletonHolder106.Invoke(review, EntityIdProvider.Invoke(door));
            }

            internal void AssignDoorToReviewRecord(IXLAVO.Integriti.DbObjects.Review review)
            {
                SingletonHolder106.Invoke(review, EntityIdProvider.Invoke(door));
            }

            internal void AssignDoorToReviewEntry(IXLAVO.Integriti.DbObjects.Review review)
            {
                SingletonHolder106.Invoke(review, EntityIdProvider.Invoke(door));
            }
        }

        private sealed class DoorReviewAltScope
        {
            public IXLAVO.Integriti.DbObjects.Door door;

            public DoorReviewAltScope()
            {
            }

            /// <summary>
            /// Same behaviour as the DoorContext methods: the door that is stored when the call is
            /// made is the one paired with the review.
            /// </summary>
            internal void AssignDoorToReviewAlt(IXLAVO.Integriti.DbObjects.Review review)
            {
                SingletonHolder106.Invoke(review, EntityIdProvider.Invoke(door));
            }

            internal void AssignDoorToReviewAltEntry(IXLAVO.Integriti.DbObjects.Review review)
            {
                SingletonHolder106.Invoke(review, EntityIdProvider.Invoke(door));
            }
        }

        private sealed class IdSourceScope
        {
            public System.Collections.Generic.IEnumerable<System.Guid> ServerIds;

            public IdSourceScope()
            {
            }
        }

        private sealed class IdSourceAltScope
        {
            public System.Collections.Generic.IEnumerable<System.Guid> ServerIds;

            public IdSourceAltScope()
            {
            }
        }

        /// <summary>
        /// Unlike the other id holders, this one also carries the owning scheduler.
        /// </summary>
        private sealed class OwnerIdSourceScope
        {
            public CardReviewScheduler Owner;

            public System.Collections.Generic.IEnumerable<System.Guid> ServerIds;

            public OwnerIdSourceScope()
            {
            }
        }

        /// <summary>
        /// Same shape as GuidSetPairScope plus a third set; all three sets are null until assigned.
        /// </summary>
        private sealed class GuidSetTripleScope
        {
            public HashSet<System.Guid> firstIds;
            public HashSet<System.Guid> secondIds;
            public HashSet<System.Guid> thirdIds;

            public GuidSetTripleScope()
            {
            }
        }
    }
}
