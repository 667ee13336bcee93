using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// Card reads at the doors VisitorService watches (the auto check-out doors that Start
    /// registers and the end-visit sessions that EndVisit opens) end the card holder's open visit,
    /// and the call proxies of its review closures (VisitorService.Closures).
    /// </summary>
    public partial class VisitorService
    {
        /// <summary>The state a review closure asks: the service whose door rules apply.</summary>
        private sealed class ReviewEntryState
        {
            public VisitorService Notifier;
        }

        private sealed partial class ReviewClosure
        {
            public ReviewEntryState EntryState;

            public Review Review;
        }

        /// <summary>
        /// For each inserted review of a card read at a watched door: the card holder's checked-in,
        /// not yet checked-out visit of that door's configuration is checked out and its card
        /// handled as the configuration's card-on-return option says. At an auto check-out door the
        /// read must pass the visit configuration's door direction, at an end-visit session the
        /// session's direction.
        /// </summary>
        private void OnReviewInserted(object sender, MessageReceivedEventArgs e)
        {
            if (!(e.Message is ReviewInsertedMessage message))
            {
                return;
            }
            List<DoorEntry> doors;
            lock (syncLock)
            {
                doors = CurrentEndVisitSessions.Values.ToList();
            }
            if (doors.Count == 0)
            {
                return;
            }
            using (ISession session = Connection.GetSession())
            {
                List<Review> reviews = session.CreateQuery<Review>().Where(Filter.And(
                    Filter.GreaterOrEqual(nameof(ReviewBase.UTCTimeInserted), message.OldestReviewTime.UtcDateTime),
                    Filter.LessOrEqual(nameof(ReviewBase.UTCTimeInserted), message.NewestReviewTime.UtcDateTime))).List().ToList();
                foreach (Review review in reviews)
                {
                    Door door = review.Door;
                    User user = review.User;
                    DoorEntry entry = door == null || user == null ? null : doors.FirstOrDefault(d => d.DoorId == door.ID);
                    if (entry == null || (!entry.AutoCheckout && !IsTransitionAllowed(entry.Direction, review.Transition)))
                    {
                        continue;
                    }
                    var closure = new ReviewClosure { Review = review, EntryState = new ReviewEntryState { Notifier = this } };
                    VisitorManagerVisit visit = session.CreateLinqQuery<VisitorManagerVisit>()
                        .Where(v => v.Visitor.ID == user.ID && v.CheckInTime != null && v.CheckOutTime == null).ToList()
                        .Where(v => v.AssociatedVisitConfiguration?.ID == entry.ConfigurationId)
                        .FirstOrDefault(v => !entry.AutoCheckout || closure.MatchesReview(v));
                    if (visit == null)
                    {
                        continue;
                    }
                    Card card = review.Card;
                    if (card != null)
                    {
                        ReturnVisitCard(visit, session, visit.Visitor.Cards.FirstOrDefault(c => c.ID == card.ID) ?? card);
                    }
                    CheckOutVisitor(visit.ID, null);
                }
            }
        }

        // Call proxies of the review closures (VisitorService.Closures), each one call.

        /// <summary>The configuration of the visit (its door rules).</summary>
        private static class VisitCardReader
        {
            internal static VisitorManagementConfiguration cb0e0a2ef5edde80d05008e5d2bce0aad(VisitorManagerVisit visit) => visit.AssociatedVisitConfiguration;
        }

        /// <summary>The direction the configuration's auto check-out door checks out on.</summary>
        private static class CardIdConverter
        {
            internal static VisitorManagementConfiguration.DoorDirection cb0e0a2ef5edde80d05008e5d2bce0aad(VisitorManagementConfiguration configuration) => configuration.AutoCheckoutDoorDirection;
        }

        private static class ReviewReader
        {
            internal static ReviewBase.Transitions cb0e0a2ef5edde80d05008e5d2bce0aad(Review review) => review.Transition;
        }

        private static class VisitorRepository
        {
            internal static bool cb0e0a2ef5edde80d05008e5d2bce0aad(ISession session, VisitorManagerVisit visit)
            {
                session.Save(visit);
                return true;
            }
        }

        private static class VisitTimeReader
        {
            internal static DateTimeOffset cb0e0a2ef5edde80d05008e5d2bce0aad(VisitorManagerVisit visit) => visit.ScheduledArrivalTime;
        }

        private static class TimeComparer
        {
            internal static int c6d42727a81d8ac7743b18d76d716f596(DateTimeOffset first, DateTimeOffset second) => DateTimeOffset.Compare(first, second);
        }

        private static class PropertyNameAccessor
        {
            internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(PropertyInfo property) => property.Name;
        }

        private static class DefaultPropertyNames
        {
            internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(VisitorManagementDefaultProperties defaultProperties) => defaultProperties.PropertyName;
        }

        private static class NameComparer
        {
            internal static bool c6d42727a81d8ac7743b18d76d716f596(string first, string second) => first == second;
        }
    }
}
