using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.LinqProvider;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    /// <summary>
    /// Represents a strongly-typed pairing of a source entity and its associated trigger.
    /// </summary>
    public class TriggerBinding<S, T> where S : class where T : TriggerBase
    {
        private S _source;
        private T _trigger;

        /// <summary>
        /// Stays null unless the trigger is a ReviewTrigger in Match mode with a permission group
        /// set; callers must tell null apart from an empty set.
        /// </summary>
        public HashSet<long> MatchingUserIds;
        private HashSet<ReviewBase.Transitions> _triggerTransitions;

        /// <summary>
        /// Initializes a new instance of the TriggerBinding class with the specified source and trigger.
        /// </summary>
        /// <param name="source">The source entity to associate with the trigger.</param>
        /// <param name="trigger">The trigger object to pair with the source.</param>
        public TriggerBinding(S source, T trigger)
        {
            this.Source = source;
            this.Trigger = trigger;
        }

        /// <summary>
        /// The task containing the trigger.
        /// </summary>
        public S Source
        {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>
        /// The trigger paired with the source.
        /// </summary>
        public T Trigger
        {
            get { return _trigger; }
            set { _trigger = value; }
        }

        /// <summary>
        /// Null when a review trigger's filter holds no Status values; empty for a transitions
        /// trigger with no list.
        /// </summary>
        public HashSet<ReviewBase.Transitions> TriggerTransitions
        {
            get { return _triggerTransitions; }
            set { _triggerTransitions = value; }
        }
    }

    /// <summary>
    /// Loads the triggers of scheduled tasks together with their matching users and transitions.
    /// </summary>
    public static class ReviewTriggerLoader
    {
        public static List<TriggerBinding<ScheduledTask, T>> LoadTriggers<T>(ISession session) where T : TriggerBase
        {
            var allTasks = session.CreateQuery<ScheduledTask>().ToList();

            List<TriggerBinding<ScheduledTask, T>> list = new List<TriggerBinding<ScheduledTask, T>>();
            // Disabled tasks are skipped before their triggers are read, so a disabled task never
            // yields a binding even if its triggers are enabled.
            foreach (ScheduledTask task in allTasks.Where(a => !a.Disabled))
            {
                // A task whose triggers fail to deserialize or bind is dropped silently; bindings
                // already added for earlier tasks stay in the result.
                try
                {
                    var triggers = IXLAVO.Util.SerializeHelper.DeserializeItem<List<TriggerBase>>(task.XmlTriggerList);
                    // OfType keeps only triggers of type T or a subtype, so asking for TriggerBase
                    // returns every enabled trigger of the task.
                    var ofT = triggers.OfType<T>().Where(a => a.Enabled);

                    foreach (T differencePair in ofT)
                    {
                        var pair = CreateBinding(session, task, differencePair);
                        list.Add(pair);
                    }
                }
                catch
                {
                }
            }

            return list;
        }

        /// <summary>
        /// Creates a trigger binding for the specified task and trigger.
        /// </summary>
        /// <remarks>If the trigger is of type ReviewTrigger with UserMatchModes.Match, the returned binding
        /// will include the IDs of the matching users. If the trigger contains
        /// transitions, they will also be included in the result.</remarks>
        /// <typeparam name="S">The type of the task associated with the trigger.</typeparam>
        /// <typeparam name="T">The type of the trigger, which must inherit from TriggerBase.</typeparam>
        /// <param name="session">The session used to access related data for evaluating user matches and transitions.</param>
        /// <param name="task">The task that is related to the specified trigger.</param>
        /// <param name="trigger">The trigger for which the corresponding binding will be created.</param>
        /// <returns>A TriggerBinding instance containing the specified task and trigger. If the trigger is a ReviewTrigger using
        /// UserMatchModes.Match, the MatchingUserIds collection is populated with matching user IDs. If the trigger contains
        /// transitions, the TriggerTransitions collection is included.</returns>
        public static TriggerBinding<S, T> CreateBinding<S, T>(ISession session, S task, T trigger) where S : class where T : TriggerBase
        {
            trigger.PrepareForUse((IDBObjectGetter)session);

            var pair = new TriggerBinding<S, T>(task, trigger);

            if (trigger is ReviewTrigger reviewTrigger)
            {
                // Users are matched only in Match mode; in any other mode MatchingUserIds is left
                // null.
                if (reviewTrigger.UserMatchMode == ReviewTrigger.UserMatchModes.MatchingPrimaryPermissionGroup)
                {
                    // Without a permission group there is nothing to compare against, so no query
                    // runs and MatchingUserIds stays null.
                    if (reviewTrigger.UserPermissionGroup != null)
                        pair.MatchingUserIds = session.CreateLinqQuery<User>().Where(p => p.PrimaryPermissionGroup.ID == reviewTrigger.UserPermissionGroup.ID).Select(a => a.ID).ToList().ToHashSet();
                }

                // Set for every review trigger whatever its match mode, taken from the Status
                // values of its filter.
                pair.TriggerTransitions = ReadTransitions(reviewTrigger.FilterStack);
                return pair;
            }

            if (trigger is App.Mqtt.IntegrationEventTrigger transitionTrigger)
            {
                // A missing transition list becomes an empty set, so this branch never leaves
                // TriggerTransitions null.
                pair.TriggerTransitions = transitionTrigger.TriggerEvents?.ToHashSet() ?? new HashSet<ReviewBase.Transitions>();
                return pair;
            }

            // Triggers of any other type get a binding with only the task and trigger set.
            return pair;
        }

        /// <summary>
        /// Extracts transition values of a filter expression.
        /// </summary>
        /// <param name="filter">The filter expression to extract the transition values from.</param>
        /// <returns>All transitions contained in the filter expression, or null if it holds none.</returns>
        public static HashSet<ReviewBase.Transitions> ReadTransitions(FilterExpression filter)
        {
            HashSet<ReviewBase.Transitions> transitions = new HashSet<ReviewBase.Transitions>();

            // If the filter yields nothing castable to a sequence of transitions, the method
            // returns null rather than an empty set.
            IEnumerable<ReviewBase.Transitions> vals = filter.Accept(new App.Mqtt.ReviewTransitionVisitor()) as IEnumerable<ReviewBase.Transitions>;
            if (vals == null)
                return null;
            // Duplicate values in the filter collapse into one entry of the set.
            foreach (var item in vals)
            {
                transitions.Add(item);
            }

            return transitions;
        }
    }
}
