/*
 * Pairs one tour definition step with one of its triggers, plus the set of transitions read for
 * review triggers. In TourState this set is null for every other kind of trigger. All three values
 * are set by the constructor but stay publicly writable. Evaluators read Step.ID to name the step
 * to complete and test Trigger for its type.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects.GuardTour;
using static IXLAVO.Integriti.DbObjects.ReviewBase;

namespace Singletons
{
    public class TriggerBinding2
    {
        public TriggerBinding2(GuardTourStep step, TriggerBase trigger, HashSet<Transitions> triggerTransitions)
        {
            Step = step;
            Trigger = trigger;
            TriggerTransitions = triggerTransitions;
        }

        public GuardTourStep Step
        {
            get
            {
                return step;
            }
            set
            {
                step = value;
            }
        }

        public TriggerBase Trigger
        {
            get
            {
                return trigger;
            }
            set
            {
                trigger = value;
            }
        }

        /// <summary>
        /// Null unless the trigger is a review trigger with transitions read from its filter stack.
        /// </summary>
        public HashSet<Transitions> TriggerTransitions
        {
            get
            {
                return triggerTransitions;
            }
            set
            {
                triggerTransitions = value;
            }
        }

        private GuardTourStep step;
        private TriggerBase trigger;
        private HashSet<Transitions> triggerTransitions;
    }
}
