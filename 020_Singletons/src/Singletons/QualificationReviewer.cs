/*
 * Adjusts users' credit balances when a review matches a configured credit-qualification trigger.
 * UpdateTriggers builds a list of (qualification, trigger, transitions) tuples from the database.
 * It is scheduled through the throttle at construction, and again whenever a DataChangedMessage
 * names UserQualification. ProcessReview filters that list against each review. For every User
 * entity in a matching review it rewrites the balance custom field and saves a QualificationState,
 * and it may start the qualification's direct or event-engine action. Dispose stops the throttle
 * and unhooks the message handler.
 */
using IXLAVO.Integriti.Common.Qualification;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.Qualifications;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    public class QualificationReviewer : IDisposable, IReviewProcessor
    {
        private readonly DatabaseManager serverConnection;
        private readonly ReviewCacheBase reviewCache;
        /// <summary>
        /// Trigger reloads go through this one-second throttle's Debounce, so reloads are scheduled
        /// through it rather than run inline.
        /// </summary>
        private ThrottledAction queuedUpUpdate = new ThrottledAction(TimeSpan.FromSeconds(1));

        /// <summary>
        /// Only ever replaced whole, never mutated, so a ProcessReview running on another thread
        /// enumerates either the old list or the new one.
        /// </summary>
        private volatile List<(UserQualification ActionQualification, QualificationTrigger Trigger, HashSet<Transitions> Transitions)> qualificationTriggers = new List<(UserQualification ActionQualification, QualificationTrigger Trigger, HashSet<Transitions> Transitions)>();

        public QualificationReviewer(DatabaseManager serverConnection, ReviewCacheBase reviewCache)
        {
            this.serverConnection = serverConnection;
            this.reviewCache = reviewCache;

            // This handler stays attached until Dispose removes it.
            this.serverConnection.MessagingServices.MessageReceived += this.SessionFactory_MessageReceived;
            this.queuedUpUpdate.Debounce(this.UpdateTriggers, false);
        }

        private void UpdateTriggers()
        {
            using (ISession sess = this.serverConnection.GetSession())
            {
                // Only qualifications of the credit type are loaded; other qualification types
                // never produce triggers.
                List<UserQualification> qualifications = sess.CreateQuery<UserQualification>().Where(Filter.Equal(nameof(UserQualification.ConfigurationType), QualificationConfiguration.QualificationTypes.CreditQualification)).ToList();
                var triggers = new List<(UserQualification ActionQualification, QualificationTrigger Trigger, HashSet<Transitions> Transitions)>();

                foreach (var action in qualifications)
                {
                    // A qualification whose triggers fail to deserialize is skipped, and the rest
                    // still load.
                    try
                    {
                        if (!(action.Configuration is CreditQualification credQualification))
                            continue;

                        var qualTriggers = credQualification.QualificationTriggers.DeserializeItem<List<QualificationTrigger>>();

                        // ReadTransitions may give null, which ProcessReview treats as matching
                        // every transition.
                        triggers.AddRange(qualTriggers.Select(x => (action, x, ReviewTriggerLoader.ReadTransitions(x.FilterStack))));
                    }
                    catch
                    {

                    }
                }

                // The list is published only once it is fully built, so readers never see it
                // half-filled.
                this.qualificationTriggers = triggers;
            }
        }

        public void ProcessReview(Review review)
        {
            // A trigger is kept when it is not Disabled, its transition set is null or holds the
            // review's transition, and its filter stack matches the review.
            var reviewTriggers = this.qualificationTriggers.Where(x => x.Trigger.EnabledMode != EnabledMode.Disabled && (x.Transitions == null || x.Transitions.Contains(review.Transition)) && ReviewMatching.MatchesReview(review, x.Trigger.FilterStack, x.Trigger.TriggerDBFilterIDs)).ToList();

            if (!reviewTriggers.Any())
                return;

            using (ISession sess = this.serverConnection.GetSession())
            {
                foreach (var trigger in reviewTriggers)
                {
                    // ChangeAmount must be a string that parses as a double; for example "2.5"
                    // gives 2.5, while anything else skips the trigger.
                    if (double.TryParse(trigger.Trigger.ChangeAmount as string, out var amount))
                    {
                        foreach (User user in review.Entities.OfType<User>().ToList())
                        {
                            // Each user is re-read through this session, so the balance is updated
                            // on the stored record rather than on the review's copy.
                            User dbUser = sess.CreateQuery<User>().Where(Filter.Equal(nameof(User.ID), user.ID)).FirstResult();

                            // Users who have no value for the qualification's associated field are
                            // left unchanged.
                            if (dbUser == null || dbUser.CustomFieldValues.FirstOrDefault(x => x.FieldDefinitionID == trigger.ActionQualification.AssociatedField.ID) == null)
                                continue;

                            // The stored value is converted to text and parsed, so a non-numeric
                            // balance also leaves the user untouched.
                            if (double.TryParse(Convert.ToString(dbUser.CustomFieldValues.FirstOrDefault(x => x.FieldDefinitionID == trigger.ActionQualification.AssociatedField.ID).Value), out var oldCredits))
                            {
                                QualificationState currentState = sess.CreateQuery<QualificationState>().Where(Filter.And(Filter.Equal(nameof(QualificationState.AssociatedUser), dbUser), Filter.Equal(nameof(QualificationState.AssociatedQualification), trigger.ActionQualification))).FirstResult();

                                // A user's first credit change for this qualification creates its
                                // state record, which is saved below.
                                if (currentState == null)
                                {
                                    //add a config
                                    currentState = new QualificationState(dbUser, trigger.ActionQualification);

                                }

                                // Both flags are read before the balance changes and decide which
                                // follow-up action runs.
                                bool recacheAccessControl = currentState.PreventSignOnDirect;
                                bool notifyEventEngine = currentState.PreventSignOnViaEventEngine;

                                //Adjust the credits
                                double newBalance = trigger.Trigger.ChangeDirection == QualificationChangeDirection.Decrement ? oldCredits - amount : oldCredits + amount;

                                // With oldCredits 10 and amount 3, a Decrement trigger stores 7
                                // and any other direction stores 13.
                                dbUser.CustomFieldAccessor.SetValue(trigger.ActionQualification.AssociatedField.ID, newBalance, FieldType.Long);

                                // Enabled saves just the field value, marks the user modified and
                                // broadcasts the change; other non-disabled modes save the user
                                // without a broadcast.
                                if (trigger.Trigger.EnabledMode == EnabledMode.Enabled)
                                {
                                    sess.Save(dbUser.CustomFieldValues.First(x => x.FieldDefinitionID == trigger.ActionQualification.AssociatedField.ID));

                                    dbUser.MarkModified();

                                    sess.ToDialect().UpdateLastModified(sess, dbUser.ID);

                                    this.serverConnection.MessagingServices.BroadcastMessage(new DataChangedMessage(ChangeType.Update, typeof(User).Name, user.ID));
                                }
                                else
                                {
                                    //save back
                                    sess.Save(dbUser);
                                }

                                if (recacheAccessControl || notifyEventEngine)
                                {
                                    var joinObject = sess.GetObject<ReviewJoinEntities>(review.ID);

                                    // When both flags are set, only the event-engine action runs,
                                    // not the direct one.
                                    if (recacheAccessControl && !notifyEventEngine)
                                        IXLAVO.Integriti.Scheduler.Actions.TaskAction.ExecuteSerializedActionAsync(currentState.AssociatedQualification.Configuration.DirectAction, new IXLAVO.Integriti.DbObjects.Contexts.CreditUserQualificationContext(currentState.AssociatedUser, currentState.AssociatedQualification, joinObject));

                                    if (notifyEventEngine)
                                        IXLAVO.Integriti.Scheduler.Actions.TaskAction.ExecuteSerializedActionAsync(currentState.AssociatedQualification.Configuration.EventEngineAction, new IXLAVO.Integriti.DbObjects.Contexts.CreditUserQualificationContext(currentState.AssociatedUser, currentState.AssociatedQualification, joinObject));
                                }

                                // The state is saved for every adjusted user, including a newly
                                // created one.
                                sess.Save(currentState);
                            }
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            // The throttle is disposed first, then the handler is removed, so no further reloads
            // are scheduled.
            this.queuedUpUpdate.Dispose();
            this.serverConnection.MessagingServices.MessageReceived -= this.SessionFactory_MessageReceived;
        }

        private void SessionFactory_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Senders name the changed type by its short name (typeof(X).Name), so the name itself
            // is compared; EntityType is null for a type this process has not loaded.
            if (!(e.Message is DataChangedMessage message) || message.TypeName != typeof(UserQualification).Name)
                return;

            // Every UserQualification change leads to a throttled full reload of the trigger list.
            this.queuedUpUpdate.Debounce(this.UpdateTriggers, true);
        }
    }
}
