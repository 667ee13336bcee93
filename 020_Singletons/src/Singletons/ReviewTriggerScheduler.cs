/*
 * Matches each incoming review against a cached list of review triggers and saves a
 * ScheduledReviewTrigger for every trigger that applies. The trigger list is first loaded through
 * a throttled action at construction, then reloaded whenever a data-changed message reports a
 * ScheduledTask change. When a User change arrives, the user ID sets of permission-group triggers
 * are rebuilt. ProcessReview reads whatever list the volatile field holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
    public class ReviewTriggerScheduler : IDisposable, IReviewProcessor
    {
        private readonly DatabaseManager serverConnection;
        private readonly ReviewCacheBase reviewCache;

        /// <summary>
        /// Trigger reloads and user-ID reloads are debounced separately, on one-second and
        /// five-second intervals.
        /// </summary>
        private readonly ThrottledAction triggerReloadAction = new ThrottledAction(TimeSpan.FromSeconds(1));
        private readonly ThrottledAction userReloadAction = new ThrottledAction(TimeSpan.FromSeconds(5));
        /// <summary>
        /// Volatile so that other threads see the list LoadTriggers assigns; a reload replaces the
        /// whole list rather than editing it.
        /// </summary>
        private volatile List<TriggerBinding<ScheduledTask, ReviewTrigger>> triggers = new List<TriggerBinding<ScheduledTask, ReviewTrigger>>();

        private readonly HashSet<Transitions> transitions = new HashSet<Transitions>();

        public ReviewTriggerScheduler(DatabaseManager databaseManager, ReviewCacheBase reviewCacheBase)
        {
            serverConnection = databaseManager;
            reviewCache = reviewCacheBase;
            serverConnection.MessagingServices.MessageReceived += OnMessageReceived;
            // Until LoadTriggers assigns a list, triggers is the empty list from its initializer,
            // and ProcessReview returns without saving anything.
            triggerReloadAction.Debounce(LoadTriggers, false);
        }

        public void ProcessReview(Review review)
        {
            // Matching is finished with ToList before any session opens. A trigger that throws is
            // logged and counted as no match, and the remaining triggers are still checked.
            var matchingTriggers = triggers.Where(binding =>
            {
                try
                {
                    return IsTriggerApplicable(binding.Trigger, review, binding.MatchingUserIds, binding.TriggerTransitions);
                }
                catch (Exception exception)
                {
                    Log.WriteException(LogLevel.Warning, exception, ResourceStrings.FromMilliseconds(111690), new object[3]
                    {
                        binding.Source.ID,
                        review.GeneratedDateTimeOffset.ToString(),
                        review.UTCTimeInserted
                    });
                    return false;
                }
            }).ToList();
            if (!matchingTriggers.Any())
            {
                return;
            }

            // One session serves all saves. Each save has its own try, so a failed save does not
            // stop the others.
            using (var session = serverConnection.GetSession())
            {
                foreach (var binding in matchingTriggers)
                {
                    try
                    {
                        var scheduledTrigger = new ScheduledReviewTrigger();
                        scheduledTrigger.ReviewMessageID = review.ID;
                        scheduledTrigger.Task = binding.Source;
                        session.Save(scheduledTrigger);
                    }
                    catch (Exception exception)
                    {
                        Log.WriteException(LogLevel.Warning, exception, ResourceStrings.FromMilliseconds(111690), new object[3]
                        {
                            binding.Source.ID,
                            review.GeneratedDateTimeOffset.ToString(),
                            review.UTCTimeInserted
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in order: enabled, transition, user, filters, then time window, and the first
        /// failing check returns false. A null allowedTransitions accepts any transition, and a
        /// null userIds skips the user check. Example: a trigger not in AnyUser mode with userIds
        /// {5, 7} rejects a review from user 6, and also rejects a review with no user.
        /// </summary>
        public static bool IsTriggerApplicable(ReviewTrigger trigger, Review review, HashSet<long> userIds, HashSet<Transitions> allowedTransitions)
        {
            if (!trigger.Enabled)
            {
                return false;
            }

            if (allowedTransitions != null)
            {
                if (!allowedTransitions.Contains(review.Transition))
                {
                    return false;
                }
            }

            if (trigger.UserMatchMode != ReviewTrigger.UserMatchModes.AnyUser && userIds != null)
            {
                if (review.User == null || !userIds.Contains(review.User.ID))
                {
                    return false;
                }
            }

            if (!ReviewMatching.MatchesReview(review, trigger.FilterStack, trigger.TriggerDBFilterIDs))
            {
                return false;
            }

            // The time window is checked against the review's generated time converted to local
            // time.
            if (!trigger.IsWhenValid(review.GeneratedDateTimeOffset.LocalDateTime))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only DataChangedMessage is handled. Changes to other entity types do not cause a reload.
        /// </summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (!(e.Message is DataChangedMessage message))
            {
                return;
            }

            if (typeof(ScheduledTask).IsAssignableFrom(message.EntityType))
            {
                triggerReloadAction.Debounce(LoadTriggers, true);
            }
            else if (typeof(User).IsAssignableFrom(message.EntityType))
            {
                userReloadAction.Debounce(LoadUserIds, true);
            }
        }

        private void LoadTriggers()
        {
            using (var session = serverConnection.GetSession())
            {
                // One assignment swaps the list, so ProcessReview never enumerates a half-built
                // list.
                triggers = ReviewTriggerLoader.LoadTriggers<ReviewTrigger>(session);
            }
        }

        private void LoadUserIds()
        {
            using (var session = serverConnection.GetSession())
            {
                // Only permission-group triggers that have a group get a new set. All other
                // bindings keep their MatchingUserIds.
                var groupTriggers = triggers.Where(binding => binding.Trigger.UserMatchMode == ReviewTrigger.UserMatchModes.MatchingPrimaryPermissionGroup && binding.Trigger.UserPermissionGroup != null).ToList();

                foreach (var binding in groupTriggers)
                {
                    // Collects the IDs of users whose primary permission group matches the
                    // trigger's group into a new set assigned to the binding.
                    binding.MatchingUserIds = session.CreateLinqQuery<User>().Where(user => user.PrimaryPermissionGroup.ID == binding.Trigger.UserPermissionGroup.ID).Select(user => user.ID).ToList().ToHashSet();
                }
            }
        }

        /// <summary>
        /// Stops the trigger reload action and unsubscribes from messaging, so later data-changed
        /// messages no longer reach this instance.
        /// </summary>
        public void Dispose()
        {
            triggerReloadAction.Dispose();
            serverConnection.MessagingServices.MessageReceived -= OnMessageReceived;
        }
    }
}
